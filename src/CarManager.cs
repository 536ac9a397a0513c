/*
 * Builds a pool at start by instantiating one copy of each serialized car prefab far off screen
 * under this object. GetCar hands a randomly chosen car not in carActive a start and end
 * transform. Before a scene unloads, every car in carActive is destroyed and the list is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CarManager : MonoBehaviour
{
    #region Unity缼栬集

    [SerializeField]
    List<CarController> carList;
    public List<CarController> carInPool = new List<CarController>();
    public List<CarController> carActive = new List<CarController>();
    #endregion

    #region Unity

    private void Start()
    {
        // 9999 on each axis keeps the pooled instances out of view until Init places them.
        var outScreenPosition = Vector3.one * 9999f;
        carList.ForEach((CarController carController)=> 
        {
            var carInPool = Instantiate(carController, outScreenPosition, Quaternion.identity);
            carInPool.transform.parent = transform;
            this.carInPool.Add(carInPool);
        });
        Main.NavigationManager.OnBeforeSceneUnload += () => { ResetCar(); };
    }

    #endregion

    #region Public

    public void GetCar(Transform start, Transform end)
    {
        // Except drops cars listed in carActive, and ordering by a fresh Guid shuffles the rest,
        // so First picks a random idle car. When none remain, the call does nothing.
        var leftCarList = carInPool.Except(carActive).OrderBy(x => Guid.NewGuid());
        var isExistsCar = leftCarList.IsNotNullOrEmpty();

        if (isExistsCar)
        {
            var car = leftCarList.First();
            car.Init(start, end);
        }
    }

    public void ResetCar()
    {
        carActive.ForEach(x => x.DestroyCar());
        carActive.Clear();
    }
    #endregion
}

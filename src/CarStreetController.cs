using System.Collections.Generic;
using UniRx;
using UnityEngine;

/// <summary>
/// Khởi tạo con đường và số lượng xe trên đường đó
/// </summary>
public class CarStreetController : MonoBehaviour {
    // List đường và số xe trên mỗi đường
    [SerializeField] private List<Street> streetList;

    /// <summary>
    /// Spawning waits 2 seconds, then requests one car per street. AddTo(this) cancels the wait if
    /// this object is destroyed first.
    /// </summary>
    private void Start() {
        Observable.Timer(System.TimeSpan.FromSeconds(2))
                    .Subscribe(_ => {
                        streetList.ForEach(street => {
                            Main.CarManager.GetCar(street.startPoint, street.endPoint);
                        });
                    })
                    .AddTo(this);
    }
}

/// <summary>
/// One street is one start/end pair that a car shuttles along.
/// </summary>
[System.Serializable]
public class Street {
    public Transform startPoint;
    public Transform endPoint;
}

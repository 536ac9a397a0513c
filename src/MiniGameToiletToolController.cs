/*
 * Moves the visible cleaning tool over surfaces under the pointer. Start builds a mask for the
 * ToiletToolLocator layer, parks the tool at outScreenPosition and starts UpdateTransform. Each
 * frame a ray from the pointer tests that layer. On a surface with a
 * MiniGameGarbageFactoryWallLocator, the tool takes that locator's rotation offset. While the left
 * button is held, it sits at the hit point plus the position offset; otherwise it is parked again.
 */
using System.Collections;
using UniRx;
using UnityEngine;
using Object = System.Object;

public class MiniGameToiletToolController : MonoBehaviour
{
    [SerializeField]
    private MiniGameToiletToolView toolView;

    [SerializeField]
    private Vector3 outScreenPosition;
    
    private int layerMaskBitwise;
    
    private void Start()
    {
        // The layer index becomes a one-bit mask, e.g. layer 8 gives 256.
        layerMaskBitwise = 1 << LayerMask.NameToLayer("ToiletToolLocator");
        MoveOutScreen();
        
        // Runs once per frame; the coroutine ends when the loop sees IsGameOver or this object is
        // destroyed.
        Observable.FromMicroCoroutine(UpdateTransform).Subscribe().AddTo(this);
    }

    private IEnumerator UpdateTransform()
    {
        while (!MonoInstance<MiniGameToiletController>.Instance.IsGameOver)
        {
            Ray ray = Camera.main.ScreenPointToRay(InputUtil.MousePosition());

            if (Physics.Raycast(ray, out RaycastHit hit, Mathf.Infinity, layerMaskBitwise))
            {
                MiniGameGarbageFactoryWallLocator miniGameGarbageFactoryWallLocator =
                    hit.transform.GetComponent<MiniGameGarbageFactoryWallLocator>();

                // A miss, or a hit without a locator, leaves the tool where it was.
                if (miniGameGarbageFactoryWallLocator)
                {
                    toolView.transform.localRotation = Quaternion.Euler(miniGameGarbageFactoryWallLocator.offSetRotation);

                    bool mouseLeftActive = InputUtil.GetMouseButton(0);
                    if (mouseLeftActive)
                    {
                        SetToolViewPosition(hit.point + miniGameGarbageFactoryWallLocator.offSetPosition);
                    }
                    else
                    {
                        MoveOutScreen();
                    }
                }
            }

            yield return null;
        }
    }

    private void SetToolViewPosition(Vector3 position)
    {
        toolView.transform.position = position;
    }
    
    private void MoveOutScreen()
    {
        SetToolViewPosition(outScreenPosition);
    }
}

/*
 * Shows a panel that lists every location in the glyph dictionary as a cell, with a detail view
 * for the chosen location and an available/total count. Init builds the cells and shows the panel,
 * and OpenAndShowColumn calls Init before it looks a cell up. Close hides the panel, cancels
 * pending timers and destroys the cells. Time.timeScale is held at 0 while the panel is open and
 * set back to 1 only while OpenAndShowColumn waits and scrolls to a cell.
 */
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UniRx;
public class ColumnPanelController : MonoBehaviour {

    [SerializeField]
    private GameObject container;
    [SerializeField]
    private ColumnCellView columnCellPref;
    [SerializeField]
    private UIScrollView scrollView;
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private ColumnDetailView detailView;
    [SerializeField]
    private JallalixButton backButton;

    private List<ColumnCellView> cellList;
    /// <summary>
    /// Holds the delayed scroll subscriptions so that Close can cancel one that has not fired yet.
    /// </summary>
    private CompositeDisposable timerDisposeable = new CompositeDisposable();
    [SerializeField]
    private UILabel amountLabel;

    public void Start() {
        EventDelegate.Add(backButton.onClick, Close);
    }

    public void Init() {
        Time.timeScale = 0;
        SetActivePanel(true);
        var columnList = Main.LocationManager.LocationPod.GlyphDict.Values.ToList();
        Draw(columnList);

        // The first cell's location is shown by default, so the dictionary must hold at least one
        // location because First throws on an empty list.
        ShowColumn(cellList.First().data);
        // Counts available locations over all locations, so 3 available out of 10 gives the text
        // 3/10.
        amountLabel.text = columnList.FindAll(x => x.IsAvailable).Count + "/" + columnList.Count;
    }

    public void OpenAndShowColumn(LocationBean data, float waitTimeToShow) {
        Init();
        // Time runs again during the wait and the scroll, and each branch below sets it back to 0
        // once positioning ends.
        Time.timeScale = 1;
        var selectedCell = cellList.Find(cell => cell.data.Name == data.Name);

        if (selectedCell) {
            ShowColumn(data);
            Observable.Timer(System.TimeSpan.FromSeconds(waitTimeToShow)).Subscribe(_ => {

                var centerOnChild = scrollView.centerOnChild;
                var index = cellList.IndexOf(selectedCell);

                // A cell at index 4 or later is centered; at index 6 it scrolls there and pauses
                // when centering finishes. An earlier cell, or a view with no centering component,
                // only resets the scroll and pauses at once.
                if (index >= 4 && centerOnChild) {
                    centerOnChild.onFinished = () => { Time.timeScale = 0; };
                    centerOnChild.CenterOn(selectedCell.gameObject.transform);
                } else {
                    scrollView.ResetPosition();
                    Time.timeScale = 0;
                }
            }).AddTo(timerDisposeable);
        }
    }

    private void Draw(List<LocationBean> columnList) {
        cellList = new List<ColumnCellView>();

        columnList.ForEach(x => {
            var cell = MonoSingleton<GameObjectUtil>.Instance.AddChild(grid.gameObject, columnCellPref);
            cell.Draw(x);
            // Unavailable locations are still drawn but get no click handler, so they cannot be
            // opened.
            if (x.IsAvailable) {
                UIEventListener.Get(cell.gameObject).onClick = (GameObject go) => {
                    ShowColumn(x);
                };
            }

            cellList.Add(cell);
        });

        grid.enabled = true;
    }

    private void ShowColumn(LocationBean data) {
        detailView.Init(data);
    }

    private void Close() {
        SetActivePanel(false);
        // Disposes any scroll timer still pending so that it cannot fire after the panel has
        // closed.
        timerDisposeable.Clear();
        MonoSingleton<GameObjectUtil>.Instance.DestroyAllChildren(grid.gameObject);
    }

    private void SetActivePanel(bool isActive) {
        Main.UIManager.SetActiveMainUIPanel(!isActive);
        Main.UIManager.generalRoot.barkPanel.SetActive(!isActive);
        container.SetActive(isActive);
    }
}

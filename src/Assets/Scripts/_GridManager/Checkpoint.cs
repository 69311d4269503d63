/*
 * Level-select entry whose child "Unlock" button starts level id with this score through the UI
 * given to SetUI; SetUI must run before the first click.
 */
using UnityEngine;
using UnityEngine.UI;

class Checkpoint : MonoBehaviour
{
    private UI_GameCheckpoint ui;
    public int id;
    public int score;

    public void SetUI(UI_GameCheckpoint ui)
    {
        this.ui = ui;
    }

    private void Awake()
    {
        transform.Find("Unlock").GetComponent<Button>().onClick.AddListener(CheckpointClick);
    }

    private void CheckpointClick()
    {
        ui.GoStart(id, score, 1);
    }
}

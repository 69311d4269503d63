/*
 * Base for UI panels holding one-shot callbacks: each handler is cleared or dequeued after it
 * runs, and Close also deactivates the panel's game object.
 */
using UnityEngine;
using System.Collections.Generic;

class AUIBase : MonoBehaviour
{
    public GameEvent onClose;
    public GameEvent onGoBack;
    public List<GameEvent> onGoNext = new List<GameEvent>();

    /// <summary>
    /// Queued handlers run first in, first out, one per call.
    /// </summary>
    protected void GoNext() {
        if (onGoNext.Count > 0) {
            onGoNext[0]();
            onGoNext.RemoveAt(0);
        }

    }
    protected void GoBack() {
        if (onGoBack != null) {
            onGoBack();
            onGoBack = null;
        }
    }

    internal void Close() {
        if (onClose != null) {
            onClose();
            onClose = null;
        }
        gameObject.SetActive(false);
    }
}

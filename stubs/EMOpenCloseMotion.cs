// Stand-in for the UI motion asset's open/close motion, which is not on this machine: nothing
// moves; the state changes at once and the end event fires after a fixed motion time.
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class EMOpenCloseMotion : MonoBehaviour
{
    public const float motionTime = 0.25f;

    public UnityEvent onOpenEnd = new UnityEvent();
    public UnityEvent onCloseEnd = new UnityEvent();

    public bool isOpen { get; private set; }

    public void OpenClose(bool open)
    {
        if (open)
            Open();
        else
            Close();
    }

    public void Open(bool force = false)
    {
        if (isOpen)
            return;
        isOpen = true;
        StartCoroutine(EndMotion(onOpenEnd));
    }

    public void Close(bool force = false)
    {
        if (!isOpen)
            return;
        isOpen = false;
        StartCoroutine(EndMotion(onCloseEnd));
    }

    private IEnumerator EndMotion(UnityEvent end)
    {
        yield return new WaitForSeconds(motionTime);
        end.Invoke();
    }
}

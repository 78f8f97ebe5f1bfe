using UnityEngine;

/// <summary>
/// Shows and hides its object.
/// </summary>
public class OpenClose : MonoBehaviour
{
    public void Open(bool force)
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}

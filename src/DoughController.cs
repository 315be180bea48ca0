/*
 * Grows a matching object each time it enters this trigger and, once its x scale reaches 1.5,
 * disables its collider and sends ToolApplyDone to objToNotify.
 */
using UnityEngine;

public class DoughController : MonoBehaviour
{
    public GameObject colName;
    public GameObject objToNotify;
    private void OnTriggerEnter(Collider col)
    {
        if (col.name == colName.name)
        {
            if (col.transform.localScale.x<1.5f)
                TweenScale.Begin(col.gameObject, 1, new Vector3(col.transform.localScale.x + 0.1f, col.transform.localScale.y + 0.1f, 0));
            else
            {
                col.enabled = false;
                objToNotify.SendMessage("ToolApplyDone",SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}

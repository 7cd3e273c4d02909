/*
 * When the component is disabled, it sends a named notification with the value false through the
 * game facade.
 */
using PelleVex;
using UnityEngine;

public class LuckBoxButtonEvent : MonoBehaviour
{
    private void Start()
    {

    }

    private void Update()
    {
        
    }

    private void OnDisable()
    {
        GameFacade.Instance.SendNotification("LuckBoxMediatorhideftableluckbox", false);
    }
}

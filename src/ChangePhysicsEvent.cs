/*
 * Sets both friction values of the assigned PhysicMaterial to friction when eventTrigger arrives.
 * This changes every collider that shares that material.
 */
using UnityEngine;

public class ChangePhysicsEvent : MonoBehaviour
{

    public EventType eventTrigger;

    public PhysicMaterial worldMaterial;

    public float friction;

    public void EventListener(EventType eventType)
    {
        if (eventType == EventType.NONE)
        {
            return;
        }

        if (eventTrigger == eventType)
        {
            worldMaterial.dynamicFriction = friction;
            worldMaterial.staticFriction = friction;
        }
    }

    // Use this for initialization
    void Start()
    {
        GameGUI.GAME_EVENT += EventListener;
    }

    void OnDestroy()
    {
        GameGUI.GAME_EVENT -= EventListener;
    }

    // Update is called once per frame
    void Update()
    {

    }
}

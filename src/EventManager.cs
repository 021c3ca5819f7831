/*
 * Declares the callback signature for handlers that receive a single EventType value.
 */
using UnityEngine;

public delegate void EventManager(EventType eventType);

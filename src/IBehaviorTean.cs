/*
 * Declares a tick callback that takes an end flag and returns bool, and a finish callback.
 */
using UnityEngine;
using System.Xml.Serialization;

public delegate bool OnBehaviorTick(bool bEnd);
public delegate void OnBehaviorFinish(BehaviorFinishState FinishState);

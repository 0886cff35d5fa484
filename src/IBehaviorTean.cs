using UnityEngine;
using System.Xml.Serialization;

public delegate bool OnBehaviorTick(bool bEnd);
public delegate void OnBehaviorFinsh(BehaviorFinishState FinishState);

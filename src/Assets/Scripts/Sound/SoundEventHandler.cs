/*
 * Callback signature receiving a SoundOne sender and a boolean isDestroy flag.
 */
using UnityEngine;



public delegate void SoundEventHandler(SoundOne sender, bool isDestroy);

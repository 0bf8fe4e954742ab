/*
 * Weather choices, where zero means normal weather and 1 means rain.
 */
using UnityEngine;
using System;

[Flags]
public enum WeatherSettings
{
	Normal = 0, 
	Rain = 1
}

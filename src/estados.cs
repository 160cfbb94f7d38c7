/*
 * Three serializable states with fixed values zero, one and two.
 */
using System;
using UnityEngine;

[Serializable]
enum estados{
	aparecer = 0,
	subir = 1,
	desaparecer = 2
}

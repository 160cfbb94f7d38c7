/*
 * Cycles this object's renderer through a list of materials whenever a mouse click or a new touch
 * hits the object. Start clamps the starting index and applies that material. Update passes each
 * press position to click, which raycasts and, on a hit, moves to the next material, wrapping
 * around at the end.
 */
using System;
using UnityEngine;

[Serializable]
public class CambioMaterialScript : MonoBehaviour
{
	public Material[] materiales;
	
	public int actual;
	
	private bool isDesktop;
	
	private bool isHandheld;
	
	public CambioMaterialScript()
	{
	}
	
	public virtual  void Start()
	{
		isDesktop = SystemInfo.deviceType == DeviceType.Desktop;
		isHandheld = SystemInfo.deviceType == DeviceType.Handheld;
		// A high or negative inspector value falls back to the first material; materiales needs at
		// least one entry for the assignment below.
		if (actual >= materiales.Length)
		{
			actual = 0;
		}
		if (actual < 0)
		{
			actual = 0;
		}
		renderer.material = materiales[actual];
	}
	
	public virtual  void Update()
	{
		if (isDesktop && Input.GetMouseButtonDown(0))
		{
			click(Input.mousePosition);
		}
		if (isHandheld && Input.touchCount > 0)
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				if (touches[i].phase == TouchPhase.Began)
				{
					click(touches[i].position);
				}
			}
		}
	}
	
	public virtual  void click( Vector3 posClick )
	{
		RaycastHit hit;
		hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(posClick);
		int layerMask;
		// Only colliders on this object's own layer within 100 units are tested, and the hit must
		// be this transform itself, so clicking another object on the same layer does nothing.
		layerMask = 1 << gameObject.layer;
		if (Physics.Raycast(ray.origin, ray.direction, out hit, 100, layerMask) && hit.transform == transform)
		{
			actual++;
			// With three materials, index 2 wraps back to 0.
			if (actual >= materiales.Length)
			{
				actual = 0;
			}
			renderer.material = materiales[actual];
		}
	}
	
}

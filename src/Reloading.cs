/*
 * Spins a reload icon over a fixed screen spot while a toggled flag is on; Inventory calls reload
 * to start and stop it.
 */
using System;

[Serializable]
public class Reloading : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture2D tex;

	private float angle;
	private UnityEngine.Rect rect;
	private UnityEngine.Vector2 pivot;
	private bool isReloading;
	public virtual void Start()
	{
		// Placed at centre +195, matching the fourth inventory slot, with the pivot at its centre;
		// both are fixed at Start.
		this.rect = new UnityEngine.Rect(UnityEngine.Screen.width * 0.5F + 195, UnityEngine.Screen.height - 93, 60, 60);
		this.pivot = new UnityEngine.Vector2(UnityEngine.Screen.width * 0.5F + 195 + 30, UnityEngine.Screen.height - 93 + 30);
	}

	public virtual void Update()
	{
		if (this.isReloading) {
			this.angle += 5;
			if (this.angle > 360) {
				this.angle = 0;
			}
		}
	}

	public virtual void OnGUI()
	{
		if (this.isReloading) {
			UnityEngine.GUI.depth = 0;
			UnityEngine.Matrix4x4 matrixBackup = UnityEngine.GUI.matrix;
			UnityEngine.GUIUtility.RotateAroundPivot(this.angle, this.pivot);
			UnityEngine.GUI.DrawTexture(this.rect, this.tex);
			// Restores the matrix so later GUI drawing is not rotated.
			UnityEngine.GUI.matrix = matrixBackup;
		}
	}

	public virtual void reload()
	{
		this.isReloading = !this.isReloading;
	}

	public virtual bool isLoading()
	{
		return this.isReloading;
	}
}

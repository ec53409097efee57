/*
 * Sets the renderer's shared material to renderQueue every frame, in edit mode too, or only once
 * during play when runOnlyOnce is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SZUIRenderQueue : MonoBehaviour
{

	public int renderQueue = 3000;
	
	public bool runOnlyOnce;
	
	void Start()
	{
		Update();
	}
	
	void Update()
	{
		if (renderer != null && renderer.sharedMaterial != null)
		{
			renderer.sharedMaterial.renderQueue = renderQueue;
		}
		
		if (runOnlyOnce && Application.isPlaying)
		{
			this.enabled = false;
		}
	}
	
}

using UnityEngine;

public class SetParticleLayer : MonoBehaviour 
{
	/**
	 * Change this layerName to match with your particle effects layer's name
	 */
	public string layerName = string.Empty;

    void Start() 
	{
		// Applied once at Start, so later changes to layerName have no effect. A
		// ParticleSystemRenderer must be on this object.
		ParticleSystemRenderer psRenderer = gameObject.GetComponent<ParticleSystemRenderer>();
		psRenderer.sortingLayerName = layerName;		
	}
}

using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("")]
public class ImageEffectBase : MonoBehaviour {
	public Shader shader;
	private Material m_Material;

	/// <summary>
	/// Runs before material is first read, so an unsupported shader disables the effect before any
	/// Material is built.
	/// </summary>
	protected void Start() {
		// Disable if we don't support image effects
		if (!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}

		// Disable the image effect if the shader can't
		// run on the users graphics card
		if (!shader || !shader.isSupported)
			enabled = false;
	}

	protected Material material {
		get {
			if (m_Material == null) {
				m_Material = new Material(shader);
				// HideAndDontSave keeps the runtime material out of the scene and out of saving.
				// OnDisable destroys it, and the next access builds a new one.
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}

	protected void OnDisable() {
		if(m_Material) {
			DestroyImmediate(m_Material);
		}
	}

}

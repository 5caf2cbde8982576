/*
 * Recolours a chest effect. EnableEffect maps a chest number to a palette. SetColor then sets the
 * particle start colours, the shader detail colour, the light colour and the volumetric tint.
 */
using UnityEngine;

public class ChestParticleEffectController : MonoBehaviour {

	[SerializeField]
	private ParticleSystem[] particleSystems;

	[SerializeField]
	private Color[] purple;
	[SerializeField]
	private Color[] green;
	[SerializeField]
	private Color[] orange;
	[SerializeField]
	private Color[] blue;

	[SerializeField]
	private Material shaderGradient;
	[SerializeField]
	private Color[] shaderColor;

	[SerializeField]
	private Light lightComponent;
	[SerializeField]
	private Color[] lightColor;

	[SerializeField]
	private Material volumetricLightMat;

	public void EnableEffect(int chest) {
		Color[] colorParticle = purple;
		Color colorShader = shaderColor[0];
		Color colorLight = lightColor[0];

		// Chest 1 uses green and index 1, chest 2 blue and index 3, chest 3 purple and index 0,
		// and chest 4 orange and index 2. Any other value keeps the purple defaults.
		switch(chest) {
		case 1:
			colorLight = lightColor[1];
			colorShader = shaderColor[1];
			colorParticle = green;
			break;
		case 2:
			colorLight = lightColor[3];
			colorShader = shaderColor[3];
			colorParticle =  blue;
			break;
		case 3:
			colorLight = lightColor[0];
			colorShader = shaderColor[0];
			colorParticle = purple;
			break;
		case 4:
			colorLight = lightColor[2];
			colorShader = shaderColor[2];
			colorParticle =  orange;
			break;
		}

		SetColor(colorParticle, colorShader, colorLight);
	}

	void SetColor(Color[] colors, Color shaderColor, Color lightColor) {
        // Colour entry i goes to particle system i, so each palette needs at least as many entries
        // as there are systems.
        for (int i = 0; i < particleSystems.Length; i++) {
            ParticleSystem.MainModule mainModule = particleSystems[i].main;
            mainModule.startColor = new Color(colors[i].r, colors[i].g, colors[i].b, colors[i].a);
		}
		// These calls set colours on the referenced material assets, so every renderer that shares
		// them changes too.
		shaderGradient.SetColor("_ColorDetail", shaderColor);
		lightComponent.color = lightColor;
		volumetricLightMat.SetColor ("_TintColor", lightColor);
	}
}

/*
 * Animates a skill-wait indicator while StateMain.OnGame or OnDeath is set. One timer steps the
 * sprite through frames 01 to 12 every 0.09 s. Another timer blinks the texture every 0.2 s.
 */
using UnityEngine;

public class DrawPngSprite : MonoBehaviour
{
	private int frameIndex;

	private int j;

	public UITexture tex;

	public UISprite SkillWaitSprite;

	private string[] thisName = new string[]
	{
		"01",
		"02",
		"03",
		"04",
		"05",
		"06",
		"07",
		"08",
		"09",
		"10",
		"11",
		"12"
	};

	private bool go = true;

	private int apa = 255;

	private void Start()
	{
		InvokeRepeating("SkillWaitView", 0f, 0.09f);
		InvokeRepeating("SkillWaitGlint", 0f, 0.2f);
	}

	private void Update()
	{
	}

	private void SkillWaitView()
	{
		if (StateMain.OnGame || StateMain.OnDeath)
		{
			// The modulo wraps the growing counter, so the twelve frames loop.
			this.SkillWaitSprite.spriteName = this.thisName[this.frameIndex++ % 12];
		}
	}

	private void SkillWaitGlint()
	{
		if (StateMain.OnGame || StateMain.OnDeath)
		{
			if (this.go)
			{
				this.tex.alpha = 1f;
				this.go = false;
			}
			else
			{
				this.tex.alpha = 0f;
				this.go = true;
			}
		}
	}
}

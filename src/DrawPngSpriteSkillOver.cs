/*
 * Plays the six SkillOver frames once, 0.2 s apart, while the game or death state is active, then
 * destroys its object.
 */
using System;
using UnityEngine;

public class DrawPngSpriteSkillOver : MonoBehaviour
{
	public UISprite SkillOverSprite;

	private int frameIndex;

	private string[] thisName = new string[]
	{
		"SkillOver01",
		"SkillOver02",
		"SkillOver03",
		"SkillOver04",
		"SkillOver05",
		"SkillOver06"
	};

	private void Start()
	{
		InvokeRepeating("SkillOverView", 0f, 0.2f);
	}

	private void SkillOverView()
	{
		if (StateMain.OnGame || StateMain.OnDeath)
		{
			this.SkillOverSprite.spriteName = this.thisName[Math.Min(this.frameIndex++, 5)];
			// The seventh call keeps SkillOver06 and raises frameIndex to 7, which ends the
			// animation.
			if (this.frameIndex > 6)
			{
				CancelInvoke("SkillOverView");
				Destroy(gameObject);
			}
		}
	}
}

/*
 * Lets a caller shrink this achievement popup by reversing its TweenScale.
 */
using UnityEngine;

public class NewAchievementDetroy : MonoBehaviour {
	public void ReverseAchievement()
	{
		GetComponent<TweenScale>().PlayReverse();
	}
}

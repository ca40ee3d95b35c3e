/*
 * Drives one chasing monster. Its blood and speed come from its tag and m_Strong. Update steers it
 * toward the girl, weaves it sideways and removes it once it leaves the play area. setBlood
 * applies hits and chooses the death. An enemyL is not destroyed on death: OverDeath retags it
 * "Untagged", and Update then turns it outward and speeds it up until it leaves the area.
 */
using System;
using UnityEngine;

public class EnemyControl : MonoBehaviour
{
	private AudioControl AS;

	private MapControl MC;

	public GameObject DranoVex_MagicPoof;

	private GameObject MagicPoof;

	public GameObject Strong;

	public bool m_Strong;

	private int strongBlood;

	private Transform aSelf;

	/// <summary>
	/// A copy of the girl's position taken once in Start; every distance and angle check uses this
	/// snapshot.
	/// </summary>
	private Vector3 aGirl;

	private float speed = 2f;

	private float blood = 4f;

	private float angle;

	private float flyAngle;

	private float myLocalS = 0.8f;

	private float lScale = 0.4f;

	public GameObject Girl;

	private float banjing = 2f;

	private float xSpeed;

	private float hudu;

	private float dushu;

	private Animator monsterAnimator;

	public int mapId;

	public void setBlood(float hit)
	{
		// At zero or below, the death path depends on the tag. Above zero, only the hit animation
		// value 101 is set.
		this.blood -= hit;
		if (this.blood <= 0f)
		{
			if (transform.tag == "enemyL")
			{
				this.OverDeath();
			}
			else if (transform.tag == "enemyF")
			{
				this.MagicPoof = Instantiate(this.DranoVex_MagicPoof, this.aSelf.position, this.aSelf.rotation) as GameObject;
				Destroy(gameObject);
				Invoke("DestoryMagicPoof", 0.5f);
			}
			else
			{
				Destroy(gameObject);
			}
			// For enemyL, OverDeath has already retagged the object "Untagged", so this call
			// matches no sound.
			this.AS.PlaySound(transform.tag);
		}
		else
		{
			this.monsterAnimator.SetInteger("Run", 101);
		}
	}

	private void DestoryMagicPoof()
	{
		if (this.MagicPoof != null)
		{
			Destroy(this.MagicPoof.gameObject);
		}
	}

	public float getBlood()
	{
		return this.blood;
	}

	private void Start()
	{
		this.Girl = GameObject.Find("Gril002Use");
		this.aGirl = this.Girl.transform.position;
		this.aSelf = transform;
		this.AS = GameObject.Find("Audios").GetComponent<AudioControl>();
		this.monsterAnimator = GetComponent<Animator>();
		this.MC = GameObject.Find("Maps").GetComponent<MapControl>();
		if (this.m_Strong)
		{
			if (this.Strong != null)
			{
				this.Strong.SetActive(true);
			}
			else
			{
				this.myLocalS = 2f;
			}
			this.strongBlood = 1;
		}
		else
		{
			if (this.Strong != null)
			{
				this.Strong.SetActive(false);
			}
			else
			{
				this.myLocalS = 0.8f;
			}
			this.strongBlood = 0;
		}
		this.monsterAnimator.SetInteger("Death", 3);
		if (gameObject.tag == "enemyS")
		{
			// Blood for normal and strong monsters: enemyS 1 and 2, enemyM 1 and 2, enemyL 3 and
			// 6, enemyF 2 and 4. Other tags keep the default 4.
			this.blood = 1 + this.strongBlood * 1;
			this.speed = 4f;
		}
		else if (gameObject.tag == "enemyM")
		{
			this.blood = 1 + this.strongBlood * 1;
			this.speed = 3f;
		}
		else if (gameObject.tag == "enemyL")
		{
			this.blood = 3 + this.strongBlood * 3;
			this.speed = 2f;
		}
		else if (gameObject.tag == "enemyF")
		{
			this.blood = 2 + this.strongBlood * 2;
			this.speed = 6f - this.strongBlood;
		}
		this.dushu = UnityEngine.Random.Range(1, 180);
	}

	private void Update()
	{
		if (StateMain.OnGame)
		{
			// Removed when it is more than 80 ahead of or 20 behind the snapshot, more than 9 to
			// the side, more than 25 off vertically, or at z -91.5 or less. Destroy takes effect
			// at the end of the frame, so the rest of this Update still runs.
			if (this.aSelf.position.z - this.aGirl.z > 80f || this.aSelf.position.z - this.aGirl.z < -20f || Mathf.Abs(this.aSelf.position.x - this.aGirl.x) > 9f || Mathf.Abs(this.aSelf.position.y - this.aGirl.y) > 25f || this.aSelf.position.z <= -91.5)
			{
				StateMain.MonsterList.Remove(gameObject);
				Destroy(gameObject);
			}
			// Scale grows by 0.1 per frame up to myLocalS, so from 0.4 it reaches 0.8 in four
			// frames. Dying, "Untagged" monsters keep their death scale.
			if (this.aSelf.localScale.x < this.myLocalS && gameObject.tag != "Untagged")
			{
				this.lScale += 0.1f;
				this.aSelf.localScale = new Vector3(this.lScale, this.lScale, this.lScale);
			}
			else if (this.aSelf.localScale.x > 1f)
			{
				this.lScale = 1f;
			}
			this.angle = Mathf.Rad2Deg * Mathf.Atan((this.aSelf.position.z - this.aGirl.z) / (this.aSelf.position.x - this.aGirl.x));
			if (gameObject.tag == "enemyF")
			{
				float dx = this.aSelf.position.x - this.aGirl.x;
				float dz = this.aSelf.position.z - this.aGirl.z;
				this.flyAngle = Mathf.Abs(Mathf.Rad2Deg * Mathf.Atan((this.aSelf.position.y - 1.3f) / Mathf.Sqrt(dx * dx + dz * dz)));
			}
			else
			{
				this.flyAngle = 0f;
			}
			if (this.aSelf.position.z > this.aGirl.z)
			{
				if (this.angle > 0f)
				{
					// Example: dx = 10 and dz = 10 give atan 45, angle 45 and yaw 225. That yaw's
					// forward axis, (-0.71, 0, -0.71), points back at the girl.
					this.angle = 90f - Mathf.Abs(this.angle);
				}
				else
				{
					this.angle = Mathf.Abs(this.angle) - 90f;
				}
				if (gameObject.tag == "Untagged")
				{
					// A dying enemyL ahead of the girl gains 1 speed per frame and faces outward
					// along x, toward +x when at x >= 0. It keeps going until it is more than 9 to
					// the side and is removed.
					this.speed += 1f;
					if (this.aSelf.position.x >= 0f)
					{
						this.angle = -90f;
					}
					else
					{
						this.angle = 90f;
					}
				}
				this.aSelf.localEulerAngles = new Vector3(this.flyAngle, 180f + this.angle, 0f);
			}
			else
			{
				this.aSelf.localEulerAngles = new Vector3(this.flyAngle, this.angle, 0f);
			}
			this.dushu += 1f;
			this.hudu = this.dushu * Mathf.PI / 180f;
			// Sideways speed is sin(phase) times 2, and the phase advances one degree per frame,
			// so one full weave takes 360 frames.
			this.xSpeed = Mathf.Sin(this.hudu) * this.banjing;
			// Movement waits until the guide value reaches 7; turning, scaling and removal run
			// regardless.
			if (PlayerPrefs.GetInt("IsOKNewbieGuide") >= 7)
			{
				this.aSelf.Translate(new Vector3(this.xSpeed, 0f, this.speed / 2f) * Time.deltaTime);
			}
		}
	}

	private void regainSeting()
	{
		this.monsterAnimator.SetInteger("Run", 10);
	}

	public void OverDeath()
	{
		transform.tag = "Untagged";
		this.lScale = 0.3f;
		transform.localScale = new Vector3(this.lScale, this.lScale, this.lScale);
		this.monsterAnimator.SetInteger("Death", 103);
		this.AS.PlaySoundMonsterRun();
	}
}

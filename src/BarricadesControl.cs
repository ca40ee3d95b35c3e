/*
 * Spawns obstacle prefabs along the track from ten fixed layout tables, each covering a 200-unit
 * stretch. Each row gives a z position, a 1-based index into m_BarricadeList and a side mark: 1
 * puts the object at negative x, any other value at positive x. TouBarricadesFactory lays out one
 * table, adds 200 to mapOffset and moves on to the next table, wrapping from 9 back to 0. Start
 * lays out the first stretch. When IsOKNewbieGuide is under 5, Start skips the first three rows
 * and places two fixed obstacles instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BarricadesControl : MonoBehaviour
{
	public PlayerDeath m_PlayerDeath;

	public GameObject enemyParent;

	/// <summary>
	/// The table being laid out; it points at one of BarricadesCe0 to BarricadesCe9.
	/// </summary>
	private int[,] BarricadesCe;

	private int[,] BarricadesCe1;

	private int[,] BarricadesCe2;

	private int[,] BarricadesCe3;

	private int[,] BarricadesCe4;

	private int[,] BarricadesCe5;

	private int[,] BarricadesCe6;

	private int[,] BarricadesCe7;

	private int[,] BarricadesCe8;

	private int[,] BarricadesCe9;

	private int[,] BarricadesCe0;

	private float BarricadesDistance = 40f;

	/// <summary>
	/// Added to every row's z, so each call's stretch lands 200 units past the previous one.
	/// </summary>
	private float mapOffset;

	/// <summary>
	/// Number of the table the next TouBarricadesFactory call uses. The modulo at the end of that
	/// method keeps it in 0 to 9.
	/// </summary>
	private int numPoint = 1;

	public List<GameObject> m_BarricadeList;

	public Vector3 m_Position;

	/// <summary>
	/// Shared by BarricadesFactory, which cycles it from 1 to 8, and TouBarricadesFactory, which
	/// overwrites it from the table.
	/// </summary>
	private int m_Mark;

	private float lastGameM;

	private float rowZ;

	private int maxNum;

	private int index1;

	/// <summary>
	/// First table row to spawn on the next TouBarricadesFactory call; reset to 0 after each call.
	/// </summary>
	private int row;

	private void Start()
	{
		this.initBarricadesCe();
		if (PlayerPrefs.GetInt("IsOKNewbieGuide") < 5)
		{
			// Skips table 1's rows at z 40, 100 and 110. The BarricadesFactoryTwo calls below then
			// place guide obstacles at z -40 and -50.
			this.row = 3;
		}
		else
		{
			this.row = 0;
		}
		this.TouBarricadesFactory();
		// The first call already advanced numPoint to 2. Setting it back to 1 makes the next call
		// lay out table 1 again, at mapOffset 200.
		this.numPoint = 1;
		print(" PlayerPrefs.GetInt " + PlayerPrefs.GetInt("IsOKNewbieGuide"));
		if (PlayerPrefs.GetInt("IsOKNewbieGuide") < 5)
		{
			// This prefab index is 0-based, unlike the table column. Index 1 is the second prefab,
			// and mark 2 puts it at positive x.
			this.BarricadesFactoryTwo(-40, 1, 2);
			this.BarricadesFactoryTwo(-50, 0, 1);
		}
	}

	private void BarricadesFactory()
	{
		// m_Mark counts 1 to 8 and then resets; marks 1, 3, 6 and 7 put the obstacle at negative
		// x.
		this.m_Mark++;
		int index = UnityEngine.Random.Range(0, this.m_BarricadeList.Count);
		GameObject barricade = Instantiate(this.m_BarricadeList[index]) as GameObject;
		barricade.transform.parent = this.enemyParent.transform;
		Vector3 localPosition;
		if (this.m_Mark == 1 || this.m_Mark == 3 || this.m_Mark == 6 || this.m_Mark == 7)
		{
			localPosition = barricade.transform.localPosition;
			localPosition.x = -Mathf.Abs(localPosition.x);
			barricade.transform.localPosition = localPosition;
		}
		else
		{
			localPosition = barricade.transform.localPosition;
			localPosition.x = Mathf.Abs(localPosition.x);
			barricade.transform.localPosition = localPosition;
		}
		print(" lastGameM  : " + this.lastGameM);
		// Places the obstacle 80 units past lastGameM, keeping the x chosen above.
		barricade.transform.localPosition = new Vector3(barricade.transform.position.x, barricade.transform.position.y, this.lastGameM + 80f);
		if (this.m_Mark >= 8)
		{
			this.m_Mark = 0;
		}
	}

	public void TouBarricadesFactory()
	{
		this.BarricadesCe = null;
		switch (this.numPoint)
		{
		case 0:
			this.BarricadesCe = this.BarricadesCe0;
			break;
		case 1:
			this.BarricadesCe = this.BarricadesCe1;
			print(" 1  从这里过");
			break;
		case 2:
			this.BarricadesCe = this.BarricadesCe2;
			break;
		case 3:
			this.BarricadesCe = this.BarricadesCe3;
			break;
		case 4:
			this.BarricadesCe = this.BarricadesCe4;
			break;
		case 5:
			this.BarricadesCe = this.BarricadesCe5;
			break;
		case 6:
			this.BarricadesCe = this.BarricadesCe6;
			break;
		case 7:
			this.BarricadesCe = this.BarricadesCe7;
			break;
		case 8:
			this.BarricadesCe = this.BarricadesCe8;
			break;
		case 9:
			this.BarricadesCe = this.BarricadesCe9;
			break;
		}
		this.maxNum = this.BarricadesCe.GetLength(0);
		this.index1 = 0;
		while (this.row < this.maxNum)
		{
			// Example: row {40, 2, 1} on the first call (mapOffset 0) gives z = 40 - 80 = -40,
			// prefab index 1, at negative x. On a call with mapOffset 200 the same row lands at z
			// 160.
			this.rowZ = this.BarricadesCe[this.row, 0] - 80 + this.mapOffset;
			this.index1 = this.BarricadesCe[this.row, 1] - 1;
			this.m_Mark = this.BarricadesCe[this.row, 2];
			// Tables 6 to 9 use prefab number 5, so m_BarricadeList needs at least five entries or
			// this lookup throws.
			GameObject barricade = Instantiate(this.m_BarricadeList[this.index1]) as GameObject;
			barricade.transform.parent = this.enemyParent.transform;
			Vector3 localPosition;
			if (this.m_Mark == 1)
			{
				localPosition = barricade.transform.localPosition;
				localPosition.x = -Mathf.Abs(localPosition.x);
				barricade.transform.localPosition = localPosition;
			}
			else
			{
				localPosition = barricade.transform.localPosition;
				localPosition.x = Mathf.Abs(localPosition.x);
				barricade.transform.localPosition = localPosition;
			}
			// Takes x from the object's world position after the side flip, sets y to 0 and z to
			// the computed value.
			barricade.transform.localPosition = new Vector3(barricade.transform.position.x, 0f, this.rowZ);
			this.row++;
		}
		this.mapOffset += 200f;
		this.numPoint++;
		this.row = 0;
		// The wrap keeps numPoint inside the switch cases. A value outside 0 to 9 would leave
		// BarricadesCe null, and GetLength would throw.
		this.numPoint %= 10;
	}

	public void BarricadesFactoryTwo(int z, int index, int mark)
	{
		GameObject barricade = Instantiate(this.m_BarricadeList[index]) as GameObject;
		barricade.transform.parent = this.enemyParent.transform;
		Vector3 localPosition;
		if (mark == 1)
		{
			localPosition = barricade.transform.localPosition;
			localPosition.x = -Mathf.Abs(localPosition.x);
			barricade.transform.localPosition = localPosition;
		}
		else
		{
			localPosition = barricade.transform.localPosition;
			localPosition.x = Mathf.Abs(localPosition.x);
			barricade.transform.localPosition = localPosition;
		}
		barricade.transform.localPosition = new Vector3(barricade.transform.position.x, 0f, z);
	}

	/// <summary>
	/// Each row is {z within the stretch, 1-based prefab number, side mark}, with z running from 40
	/// to 200.
	/// </summary>
	private void initBarricadesCe()
	{
		this.BarricadesCe1 = new int[,]
		{
			{
				40,
				2,
				1
			},
			{
				100,
				4,
				2
			},
			{
				110,
				4,
				1
			},
			{
				180,
				3,
				1
			},
			{
				190,
				2,
				2
			},
			{
				200,
				4,
				1
			}
		};
		this.BarricadesCe2 = new int[,]
		{
			{
				40,
				3,
				2
			},
			{
				50,
				1,
				1
			},
			{
				60,
				4,
				2
			},
			{
				100,
				1,
				1
			},
			{
				110,
				4,
				2
			},
			{
				140,
				2,
				2
			},
			{
				150,
				3,
				1
			},
			{
				160,
				1,
				2
			},
			{
				200,
				4,
				2
			}
		};
		this.BarricadesCe3 = new int[,]
		{
			{
				40,
				2,
				1
			},
			{
				50,
				4,
				2
			},
			{
				60,
				3,
				1
			},
			{
				100,
				1,
				2
			},
			{
				110,
				2,
				1
			},
			{
				150,
				4,
				1
			},
			{
				190,
				3,
				2
			},
			{
				200,
				4,
				1
			}
		};
		this.BarricadesCe4 = new int[,]
		{
			{
				40,
				1,
				1
			},
			{
				50,
				3,
				2
			},
			{
				100,
				1,
				1
			},
			{
				110,
				3,
				2
			},
			{
				120,
				4,
				1
			},
			{
				130,
				2,
				2
			},
			{
				180,
				2,
				1
			},
			{
				190,
				4,
				2
			},
			{
				200,
				3,
				1
			}
		};
		this.BarricadesCe5 = new int[,]
		{
			{
				40,
				4,
				2
			},
			{
				50,
				1,
				1
			},
			{
				90,
				3,
				2
			},
			{
				100,
				2,
				1
			},
			{
				110,
				4,
				2
			},
			{
				120,
				1,
				1
			},
			{
				170,
				2,
				2
			},
			{
				180,
				3,
				1
			},
			{
				190,
				4,
				2
			},
			{
				200,
				1,
				1
			}
		};
		this.BarricadesCe6 = new int[,]
		{
			{
				40,
				4,
				2
			},
			{
				50,
				1,
				1
			},
			{
				60,
				5,
				2
			},
			{
				70,
				3,
				1
			},
			{
				110,
				2,
				2
			},
			{
				120,
				3,
				1
			},
			{
				130,
				1,
				2
			},
			{
				170,
				3,
				1
			},
			{
				180,
				5,
				2
			},
			{
				190,
				4,
				1
			},
			{
				200,
				2,
				2
			}
		};
		this.BarricadesCe7 = new int[,]
		{
			{
				40,
				1,
				1
			},
			{
				50,
				4,
				2
			},
			{
				60,
				2,
				1
			},
			{
				100,
				2,
				2
			},
			{
				110,
				4,
				1
			},
			{
				120,
				5,
				2
			},
			{
				130,
				3,
				1
			},
			{
				170,
				3,
				2
			},
			{
				180,
				2,
				1
			},
			{
				190,
				4,
				2
			},
			{
				200,
				1,
				1
			}
		};
		this.BarricadesCe8 = new int[,]
		{
			{
				40,
				2,
				2
			},
			{
				50,
				3,
				1
			},
			{
				60,
				5,
				2
			},
			{
				70,
				1,
				1
			},
			{
				80,
				4,
				2
			},
			{
				120,
				4,
				1
			},
			{
				130,
				1,
				2
			},
			{
				140,
				3,
				1
			},
			{
				180,
				4,
				1
			},
			{
				190,
				1,
				2
			},
			{
				200,
				3,
				1
			}
		};
		this.BarricadesCe9 = new int[,]
		{
			{
				40,
				2,
				1
			},
			{
				50,
				3,
				2
			},
			{
				90,
				4,
				1
			},
			{
				100,
				5,
				2
			},
			{
				110,
				2,
				1
			},
			{
				120,
				1,
				2
			},
			{
				130,
				4,
				1
			},
			{
				170,
				3,
				2
			},
			{
				180,
				2,
				1
			},
			{
				190,
				4,
				2
			},
			{
				200,
				1,
				1
			}
		};
		this.BarricadesCe0 = new int[,]
		{
			{
				40,
				2,
				2
			},
			{
				50,
				3,
				1
			},
			{
				60,
				4,
				2
			},
			{
				70,
				1,
				1
			},
			{
				80,
				4,
				2
			},
			{
				120,
				3,
				2
			},
			{
				130,
				2,
				1
			},
			{
				140,
				4,
				2
			},
			{
				150,
				1,
				1
			},
			{
				190,
				4,
				2
			},
			{
				200,
				1,
				1
			}
		};
	}
}

/*
 * Builds the experience table for levels 1 to 100 and publishes it as StateMain.ExpJin, indexed by
 * level minus one. fbnqsl must run first because the next three methods read its values. fbnqsl4
 * publishes the whole array, so it runs last.
 */
using UnityEngine;

public class EXP : MonoBehaviour
{
	private double previous;

	private double current = 1.0;

	private double sum;

	private double value;

	private double extra;

	private double[] fang = new double[31];

	private double[] ExpJin = new double[100];

	private string text = string.Empty;

	private float step = 0.02173913f;

	private void Start()
	{
		this.fbnqsl();
		this.fbnqsl1();
		this.fbnqsl2();
		this.fbnqsl3();
		this.fbnqsl4();
	}

	private void fbnqsl()
	{
		// Fills fang with 1, 2, 3, 5, 8, 13 and onward. previous and current keep their values, so
		// a second call would continue the sequence.
		for (int i = 0; i <= 30; i++)
		{
			this.sum = this.previous + this.current;
			this.previous = this.current;
			this.current = this.sum;
			this.fang[i] = this.sum;
		}
	}

	private void fbnqsl1()
	{
		for (int i = 1; i <= 10; i++)
		{
			// Level 1 gives fang[4] + 5 + 1 = 8 + 6 = 14. Level 10 gives 610 + 5 + 100 = 715.
			this.value = this.fang[i + 3] + 5.0 + i * i;
			this.ExpJin[i - 1] = this.value;
		}
	}

	private void fbnqsl2()
	{
		for (int i = 11; i <= 20; i++)
		{
			this.value = this.fang[i - 7] + 700.0 + i * i;
			this.ExpJin[i - 1] = this.value;
		}
	}

	private void fbnqsl3()
	{
		for (int i = 21; i <= 30; i++)
		{
			this.value = this.fang[i - 12] + 1700.0 + i * i;
			this.ExpJin[i - 1] = this.value;
		}
	}

	private void fbnqsl4()
	{
		for (int i = 31; i <= 100; i++)
		{
			// The divisor falls by step each level, from 2.5 at level 31 to 1.0 at level 100.
			// Level 31 gives 29791 / 2.5 = 11916 after truncation; level 100 gives 1000000.
			this.value = i * i * i / (2.5f - this.step * (i - 31));
			this.ExpJin[i - 1] = (int)this.value;
		}
		StateMain.ExpJin = this.ExpJin;
	}
}

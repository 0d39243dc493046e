/*
 * Keeps a shared weight budget for clouds on screen. Each cloud adds its weight in Start and
 * subtracts it once, either when lightCloud is called or on destroy. The static createCloud flag
 * reports whether that total is below GenerateCloud.weightOfGenerate, and every cloud's Update
 * recomputes it. isCreate turns true on a cloud's fourth Update.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
	public GameObject capsulaTrigger;

	private static bool CreateCloud = true;

	public bool isCreate;

	private int counterForCreate;

	private bool isLight;

	private static int numberOfAllCloud;

	private int NumberOfCloud;

	private static int WeightOfScreen;

	public int weight;

	public static bool createCloud => CreateCloud;

	public int numberOfCloud => NumberOfCloud;

	public static int weightOfScreen => WeightOfScreen;

	private void Start()
	{
		numberOfAllCloud++;
		NumberOfCloud = numberOfAllCloud;
		WeightOfScreen += weight;
		if (WeightOfScreen > GenerateCloud.weightOfGenerate)
		{
			CreateCloud = false;
		}
	}

	private void Update()
	{
		counterForCreate++;
		if (counterForCreate == 4)
		{
			isCreate = true;
		}
		if (WeightOfScreen < GenerateCloud.weightOfGenerate)
		{
			CreateCloud = true;
		}
		else
		{
			CreateCloud = false;
		}
	}

	private void OnDestroy()
	{
		// isLight prevents a second subtraction, because lightCloud has already removed this
		// cloud's weight.
		if (!isLight)
		{
			WeightOfScreen -= weight;
		}
		if (WeightOfScreen == 0)
		{
			CreateCloud = true;
		}
	}

	public void lightCloud()
	{
		if (!isLight)
		{
			WeightOfScreen -= weight;
			if (WeightOfScreen == 0)
			{
				CreateCloud = true;
			}
			isLight = true;
		}
	}
}

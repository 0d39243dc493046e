/*
 * Tracks burst fuel. Update drains the current tank while PlaneController reports a live burst,
 * and swaps in a spare from HelperClass.CountOfTanks when it runs dry; addFuel refills it. The bar
 * value eases upward toward volumeTank but snaps down, and the count label is refreshed every
 * frame.
 */
using UnityEngine;

public class Burst : MonoBehaviour
{
	public static bool canBurst = true;
	
	public tk2dUIProgressBar progressBarY;
	public tk2dClippedSprite yellowProgressBar;
	
	public GameObject borderOfProgressBar;
	public GameObject tankOnProgressBar;
	public GameObject circleProgressBar;
	
	public tk2dTextMesh countTankLabel;
	
	private static Burst myInstance;
	
	private float volumeTank = 1f;
	private float volumeOfYellowTank = 1f;
	private float pieceOfUpgradeVolume;
	private int countTank;
	private Vector3 startLocalScaleTank;
	private Vector3 startPosition;
	
	
	/// <summary>
	/// Finds the first Burst in the scene on first use and caches it; it returns null when none
	/// exists, which MoveCamera checks for.
	/// </summary>
	public static Burst Instance
	{
		get
		{
			if (myInstance == null)
				myInstance = (Burst)FindObjectOfType(typeof(Burst));
			return myInstance;
			
		}
	}
	
	public float getVolumeOfTank()
	{
		return volumeTank;
	}
	
	public int getCountOfTank()
	{
		return countTank;
	}
	
	public void Reset()
	{
		volumeTank = 1;
		volumeOfYellowTank = 1;
		progressBarY.Value = volumeTank;
		canBurst = true;
		countTank = 5;
	}
	
	/// <summary>
	/// Reloads the persisted spare tank count, so spares carry over between scenes.
	/// </summary>
	void OnEnable()
	{
		countTank = HelperClass.CountOfTanks;
		if(countTank > 0){
			canBurst = true;
		}
		
	}
	
	void Start()
	{
		startLocalScaleTank = tankOnProgressBar.transform.localScale;
		
	}
	
	void Update()
	{
		this.makeTransparence();
		if(PlaneController.isBurst && !PlaneController.heroDied)
		{
			// An empty tank is swapped one frame after it reaches zero; with no spares left,
			// canBurst turns false until addFuel or Reset sets it back.
			if(volumeTank <= 0){
				if(countTank > 0){
					countTank--;
					HelperClass.CountOfTanks = countTank;
					volumeTank = 1;
					volumeOfYellowTank = 1;
					progressBarY.Value =  volumeOfYellowTank;
				}
				else{
					canBurst = false;
				}
			}
			else{
				// At 0.005 per frame, a full tank lasts about 200 frames of bursting.
				float consumptionValue = 0.005f;
				volumeTank -= consumptionValue;
				volumeOfYellowTank -= consumptionValue;
				if(volumeTank < 0){
					volumeTank = 0;
					progressBarY.Value = volumeOfYellowTank;
				}
			}
		}
		
		// A rising value climbs by pieceOfUpgradeVolume each frame, so a refill animates over
		// about ten frames.
		if(progressBarY.Value < volumeTank)
		{
			progressBarY.Value += pieceOfUpgradeVolume;
		}
		else{
			progressBarY.Value = volumeTank;
		}
		this.checkCountTank();
	}
	
	public void addFuel(float value)
	{
		this.pulse();
		if(progressBarY.Value < volumeTank){
			pieceOfUpgradeVolume = (volumeTank - progressBarY.Value)/10;
		}
		else{
			pieceOfUpgradeVolume = value/10;
		}
		
		
		canBurst = true;
		
		// Fuel past a full tank becomes a new spare, and the remainder starts a fresh tank: volume
		// 0.8 plus 0.5 gives one more spare and a volume of 0.3.
		if(value + volumeTank > 1){
			countTank++;
			HelperClass.CountOfTanks = countTank;
			value = value + volumeTank - 1;
			volumeTank = 0;
			volumeOfYellowTank = 0;
		}
		
		volumeTank += value;
		volumeOfYellowTank += value;
		this.checkCountTank();
	}
	
	private void checkCountTank()
	{
		countTankLabel.text = countTank.ToString();
	}
	
	private void makeTransparence()
	{
		if(PlaneController.isBurst)
		{
			this.yellowProgressBar.color = new Color(1,1,1,1);
			this.tankOnProgressBar.GetComponent<Renderer>().material.color = new Color(1,1,1,1);
			this.borderOfProgressBar.GetComponent<Renderer>().material.color = new Color(1,1,1,1);
			this.circleProgressBar.GetComponent<Renderer>().material.color = new Color(1,1,1,1);
		}
		else
		{
			this.yellowProgressBar.color = new Color(1,1,1,0.7f);
			this.tankOnProgressBar.GetComponent<Renderer>().material.color = new Color(1,1,1,0.7f);
			this.borderOfProgressBar.GetComponent<Renderer>().material.color = new Color(1,1,1,0.7f);
			this.circleProgressBar.GetComponent<Renderer>().material.color = new Color(1,1,1,0.7f);
		}
	}
	
	/// <summary>
	/// Grows the tank icon to 1.3 times its size over 0.75 seconds; iTween then calls pulseOff by
	/// name on this GameObject to shrink it back in 0.25 seconds.
	/// </summary>
	public void pulse()
	{
		iTween.ScaleTo(tankOnProgressBar, iTween.Hash(
			"x", startLocalScaleTank.x * 1.3f,
			"y", startLocalScaleTank.y * 1.3f,
			"time", 0.75f,
			"oncomplete", "pulseOff",
			"oncompletetarget", gameObject));
	}
	
	private void pulseOff()
	{
		iTween.ScaleTo(tankOnProgressBar, iTween.Hash(
			"x", startLocalScaleTank.x,
			"y", startLocalScaleTank.y,
			 "time", 0.25f));
	}
	
}

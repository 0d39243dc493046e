/*
 * Sets a tk2d text label at Start from the config entry named by key. The value can optionally be
 * formatted as an integer with comma thousands separators. NumberToString splits the number into
 * groups of three digits, and ThousandToString zero-pads every group after the first.
 */
using UnityEngine;

public class ChangeTextFromConfig : MonoBehaviour {

	[SerializeField]
	private string key;
	
	tk2dTextMesh label;
	
	/// <summary>
	/// When true, the value goes through int.Parse, which throws for values that are not integers.
	/// </summary>
	public bool withDot = false;
	
	void Awake() {
		label = this.GetComponent<tk2dTextMesh>();
		if(label == null) {
			Debug.LogError("Cant found label. I'm " + this);
		}
	}
	
	// Use this for initialization
	void Start () {
		// If the config is not loaded yet, the label keeps its existing text.
		if(ISN_Singleton<ConfigManager>.Instance.configDict == null) {
			return;
		}
		object value = null;
		if(ISN_Singleton<ConfigManager>.Instance.configDict.TryGetValue(key, out value)) {
			if(withDot) {
				label.text = NumberToString(int.Parse(value.ToString()));
		
			}
			else
				label.text = value.ToString();
		}
	}
	
	string NumberToString(int numberToDivide)
	{    
	  int a= numberToDivide;
	   int length = 1;
	  // Counts base-1000 groups: 1234567 → 1234 → 1 → 0 gives a length of 3.
	  a = a/1000;
	  while(a!=0)
	  {
	   length++;
	   a/=1000;
	  }
		int[] s = new int[length];    
	  a = numberToDivide;    
	  // Fills groups from the right: 1234567 gives s = {1, 234, 567}.
	  for(int i=length;i>0;i--)
	  {        
	   s[i-1]=a%1000;       
	   a=a/1000;
	  }
	  string text = string.Empty;
	  for(int i=0;i<length;i++)
		{
	   if(i==0)
		 {
	    // The first group is not padded, so 1234567 becomes "1,234,567" and 1005 (groups {1, 5})
	    // becomes "1,005".
	    if(i!=length-1)
		  {
	     text += s[i] + ",";
		  }
	    else
		  {
	     text += s[i];
		  }       
	   }
		 else if(i< length-1)
		 {
		  text += ThousandToString(s[i])+ ",";
		 }
		 else
		 {
	     text += ThousandToString(s[i]);
	    }
	  }
	 return text;
	}
	
	string ThousandToString(int number)
	{
	 // Pads to three digits: 5 → "005", 42 → "042".
	 number%=1000;
	 if(number>=0 && number<10)
	 {
	   return "00"+number;
	 }
	 if(number>=10 && number<100)
	 {
	   return "0"+number;
	 }
	 return number+"";
	}
	 
}

using UnityEngine;

/// <summary>
/// Holds a score, name and surname. Each setter stores its value and writes it straight into the
/// matching tk2d label.
/// </summary>
public class DeathScore : MonoBehaviour
{
	[SerializeField]
	private tk2dTextMesh scoreLabel;

	[SerializeField]
	private tk2dTextMesh nameLabel;

	[SerializeField]
	private tk2dTextMesh surnameLabel;

	private int _score;

	private string _name;

	private string _surname;

	public int score
	{
		get
		{
			return _score;
		}
		set
		{
			_score = value;
			scoreLabel.text = _score.ToString();
		}
	}

	/// <summary>
	/// This property hides the inherited Object.name, so setting it changes only the label, not the
	/// object's name.
	/// </summary>
	public string name
	{
		get
		{
			return _name;
		}
		set
		{
			_name = value;
			nameLabel.text = _name;
		}
	}

	public string surname
	{
		get
		{
			return _surname;
		}
		set
		{
			_surname = value;
			surnameLabel.text = _surname;
		}
	}
}

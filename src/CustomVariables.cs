/// <summary>
/// Serializable pair of a name and a float that Unity can show and save.
/// </summary>
[System.Serializable]
public class CustomVariables
{
	public string name;
	public float value;
}

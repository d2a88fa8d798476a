/// <summary>
/// The older name of a gun script; scalevalues is its Scalevalues.
/// </summary>
public class genericShooter : GenericShooter_Assault
{
	public UnityEngine.Vector3 scalevalues
	{
		get { return Scalevalues; }
	}
}

/// <summary>
/// Ids of the two refugee kinds, used to index RefugeeStatus.
/// </summary>
public class Refugee {
	public enum Id {
		Adult,
		Child
	}
}

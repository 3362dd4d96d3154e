/// <summary>
/// What a bullet can hit and pierce.
/// </summary>
public interface ITarget {
}

/// <summary>
/// This is an empty marker interface that declares no members.
/// </summary>
public interface UIBase
{
}

public interface UIBase
{
}

namespace TelreLix.Service.AstWalker.Roslyn
{
    public class Class1
    {
    }
}

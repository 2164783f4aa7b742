// Stand-in for SimpleJSON (namespace SimpleJSON): src/menucomplete.cs imports the namespace but uses
// none of it, so one empty type is enough for `using SimpleJSON;` to compile.
namespace SimpleJSON
{
    public class JSONNode
    {
    }
}

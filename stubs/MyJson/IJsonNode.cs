// Stand-in for the MyJson library's node type (MyJson.IJsonNode): the project only names it as
// the type of a field, so it has no members here.
namespace MyJson
{
	public interface IJsonNode
	{
	}
}

// Stand-in for Facebook.MiniJSON: only named in a using, nothing of it is called.
namespace Facebook.MiniJSON
{
}

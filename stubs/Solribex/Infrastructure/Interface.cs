// Stand-in for the maker's infrastructure interface library: the threading helpers some handlers
// import statically. None of its members is called by src; NoSync comes from
// System.Threading.Tasks.ThreadingExtensions, and a NoSync here would make those calls ambiguous.
namespace Solribex.Infrastructure.Interface
{
    public static class ThreadingExtensions
    {
    }
}

// Stand-in of the script host's scaleform movies: each call is recorded, nothing is drawn.
using System.Linq;
using GTA.Native;

namespace GTA.UI
{
    /// <summary>
    /// Render2D here only records the movie name and nothing is drawn; each CallFunction record
    /// starts with the movie and function names.
    /// </summary>
    public sealed class Scaleform
    {
        private readonly string name;

        private Scaleform(string name)
        {
            this.name = name;
        }

        public static Scaleform RequestMovie(string scaleformID)
        {
            Function.Record("Scaleform.RequestMovie", scaleformID);
            return new Scaleform(scaleformID);
        }

        public void CallFunction(string function, params object[] arguments) =>
            Function.Record("Scaleform.CallFunction", new object[] { name, function }.Concat(arguments).ToArray());

        public void Render2D() => Function.Record("Scaleform.Render2D", name);
    }
}

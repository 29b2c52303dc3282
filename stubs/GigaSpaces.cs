// Stand-in for GigaSpaces XAP.NET, a data-grid server that no registry serves: only the members
// that DeltaServer calls, so that the program can open its embedded space and run.
using System;

namespace GigaSpaces.Core
{
    public interface ISpaceProxy
    {
    }

    public static class GigaSpacesFactory
    {
        public static ISpaceProxy FindSpace(string url)
        {
            return new SpaceProxy(url);
        }

        private class SpaceProxy : ISpaceProxy
        {
            public SpaceProxy(string url)
            {
                Url = url;
            }

            public string Url { get; }
        }
    }
}

namespace GigaSpaces.Core.Metadata
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SpaceIDAttribute : Attribute
    {
    }
}

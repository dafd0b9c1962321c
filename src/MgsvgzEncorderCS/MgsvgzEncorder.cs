/*
 * Declares an empty class with only a parameterless constructor.
 */
using Ionic.Zlib;

namespace MgsvgzEncorderCS
{
    /// <summary>
    /// mgsvgz暗号化
    /// </summary>
    public class MgsvgzEncorder
    {
        public MgsvgzEncorder()
        {
        }
    }
}

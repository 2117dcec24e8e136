/*
 * Releases the COM objects in the given array with Marshal.FinalReleaseComObject, which brings
 * each runtime callable wrapper's count to zero. Every non-null slot ends up null, and an
 * exception during the release is swallowed per element, so one failure does not stop the rest.
 */
using System.Runtime.InteropServices;

namespace Dorlania.CYTETEC.Presentation.Common.Object
{
    public static class COMObject
    {
        public static void FinalReleaseObjects(params object[] objects)
        {
            if (objects == null)
            {
                return;
            }

            for (int i = 0, l = objects.Length; i < l; i++)
            {
                try
                {
                    if (objects[i] == null)
                    {
                        continue;
                    }

                    if (!Marshal.IsComObject(objects[i]))
                    {
                        objects[i] = null;
                        continue;
                    }

                    // Nulling clears only the params array. When the caller passed separate
                    // variables, those variables keep their references.
                    Marshal.FinalReleaseComObject(objects[i]);
                    objects[i] = null;
                }
                catch
                {
                    objects[i] = null;
                }
            }
        }

        public static void ReleaseObjects(params object[] objects)
        {
        }
    }
}

/*
 * Fully releases each COM object passed in through Marshal.FinalReleaseComObject, and nulls every
 * slot of the argument array whether it held a COM object, something else, or an object whose
 * release threw.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
namespace Dorlania.CYTETEC.Presentation.Common.Object
{
	public static class COMObject
	{
		public static void FinalReleaseObjects(params object[] objects)
		{
			if (objects != null)
			{
				int num = objects.Length;
				for (int i = 0; i < num; i++)
				{
					try
					{
						if (objects[i] != null)
						{
							if (!Marshal.IsComObject(objects[i]))
							{
								objects[i] = null;
							}
							else
							{
								Marshal.FinalReleaseComObject(objects[i]);
								// Only the array slot is cleared. When the caller passed separate
								// arguments, the caller's own variables still hold their
								// references.
								objects[i] = null;
							}
						}
					}
					catch
					{
						objects[i] = null;
					}
				}
			}
		}
		public static void ReleaseObjects(params object[] objects)
		{
		}
	}
}

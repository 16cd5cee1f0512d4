/*
 * Class-only attribute that carries a name, a ushort class id and a group that defaults to empty.
 */
using System;
using System.Windows.Forms;

using HPRO.SDIG.Controls;
using HPRO.SDIG.GraphicsControls;

namespace RALRAREX.Common
{
    [AttributeUsage(AttributeTargets.Class)]
	public class SoundwebObjectAttribute : Attribute
	{
		public string Name;
		public ushort ClassID;
        public string Group = "";
	}
}

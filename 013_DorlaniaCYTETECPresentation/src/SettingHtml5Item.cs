/*
 * Immutable holder for one button setting: its name, its Visibility and whether it is enabled, all
 * fixed at construction.
 */
using System.Windows;

namespace Dorlania.CYTETEC.Presentation
{
    public class SettingHtml5Item
    {
        public string Name { get; private set; }
        public Visibility VisibleStatus { get; private set; }
        public bool IsEnable { get; private set; }

        public SettingHtml5Item(string N, Visibility V, bool bE)
        {
            Name = N;
            VisibleStatus = V;
            IsEnable = bE;
        }
    }
}

/*
 * The colour picker that the settings panels host in an ElementHost: a WPF combo box over the
 * ColorViewModel's colour list, bound to its ColorString.
 */
using System.Windows.Controls;
using System.Windows.Data;

namespace MyNamespace
{
    public class MyWPFUserControl : UserControl
    {
        private readonly ComboBox combo;

        public MyWPFUserControl()
        {
            ColorDataContext = new ColorViewModel();
            DataContext = ColorDataContext;

            combo = new ComboBox();
            combo.DisplayMemberPath = "Name";
            combo.SelectedValuePath = "Name";
            combo.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("MyAcadColors"));
            combo.SetBinding(ComboBox.SelectedValueProperty, new Binding("ColorString") { Mode = BindingMode.TwoWay });
            Content = combo;
        }

        public ColorViewModel ColorDataContext { get; private set; }
    }
}

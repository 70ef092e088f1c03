using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace RatStats.Module.Infastructure.Controls
{
    /// <summary>
    /// A radio button for one value of an enum property: bind EnumBinding to the property and set
    /// EnumValue to the value. It is checked while the two are equal, and checking it sets the
    /// property to its value.
    /// </summary>
    public class EnumRadioButton : RadioButton
    {
        public static readonly DependencyProperty EnumBindingProperty = DependencyProperty.Register(
            "EnumBinding", typeof(object), typeof(EnumRadioButton),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEnumChanged));

        public static readonly DependencyProperty EnumValueProperty = DependencyProperty.Register(
            "EnumValue", typeof(object), typeof(EnumRadioButton), new PropertyMetadata(null, OnEnumChanged));

        public object EnumBinding
        {
            get { return GetValue(EnumBindingProperty); }
            set { SetValue(EnumBindingProperty, value); }
        }

        public object EnumValue
        {
            get { return GetValue(EnumValueProperty); }
            set { SetValue(EnumValueProperty, value); }
        }

        public EnumRadioButton()
        {
            Checked += (sender, e) =>
            {
                if (EnumValue != null && !Equals(EnumBinding, Convert(EnumValue)))
                {
                    EnumBinding = Convert(EnumValue);
                }
            };
        }

        private static void OnEnumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (EnumRadioButton)d;
            if (button.EnumBinding != null && button.EnumValue != null)
            {
                button.IsChecked = Equals(button.EnumBinding, button.Convert(button.EnumValue));
            }
        }

        // In XAML EnumValue is usually written as text; it is read as a member of the bound enum.
        private object Convert(object value)
        {
            if (value is string text && EnumBinding != null && EnumBinding.GetType().IsEnum)
            {
                return System.Enum.Parse(EnumBinding.GetType(), text);
            }
            return value;
        }
    }
}

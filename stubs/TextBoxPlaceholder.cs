// Stand-in for TextBox.PlaceholderText, which Windows Forms gained after .NET Framework 4.8:
// a grey label over the box, shown while the box is empty and not focused.
namespace System.Windows.Forms;

internal static class TextBoxPlaceholder
{
    extension(TextBox box)
    {
        // Set-only, unlike Windows Forms, where it can also be read.
        public string PlaceholderText
        {
            set
            {
                var hint = new Label { Text = value, ForeColor = SystemColors.GrayText, AutoSize = true, Cursor = Cursors.IBeam };
                hint.Click += (_, _) => box.Focus();
                void Update(object? sender, EventArgs e) => hint.Visible = box.TextLength == 0 && !box.Focused;
                box.TextChanged += Update;
                box.GotFocus += Update;
                box.LostFocus += Update;
                box.Controls.Add(hint);
            }
        }
    }
}

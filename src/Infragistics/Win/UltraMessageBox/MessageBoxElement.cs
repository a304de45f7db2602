/*
 * Enumerates ten parts of a message box, numbered 0 to 9 in the listed order, with Base first.
 */
namespace Infragistics.Win.UltraMessageBox
{
    public enum MessageBoxElement
    {
        Base = 0,
        Button = 1,
        ButtonArea = 2,
        Buttons = 3,
        Content = 4,
        ContentArea = 5,
        Footer = 6,
        FooterArea = 7,
        Header = 8,
        HeaderArea = 9,
    }
}

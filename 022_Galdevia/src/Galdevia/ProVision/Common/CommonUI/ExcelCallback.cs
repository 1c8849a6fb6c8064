/*
 * A callback type that takes no arguments and returns nothing.
 */
namespace Galdevia.ProVision.Common.CommonUI
{
    public delegate void ExcelCallback();
}

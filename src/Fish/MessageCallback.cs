/*
 * The no-argument callback that MessageBox runs after OK or cancel.
 */
namespace Fish
{
    public delegate void MessageCallback();
}

/*
 * Base for twin position calculators, holding the twin bar they work on.
 */
namespace TkClasses
{
    abstract class TwinPosition
    {
        protected TkBarraTwin twin;

        protected TwinPosition(TkBarraTwin twin)
        {
            this.twin = twin;
        }
    }
}

namespace TkClasses
{
    /// <summary>
    /// The model's grids. The grids themselves are TkGrid objects among the model objects; this
    /// holder only keeps the model they belong to.
    /// </summary>
    public class TkModelGrids
    {
        private TkModel model;

        public TkModelGrids(TkModel model)
        {
            this.model = model;
        }
    }
}

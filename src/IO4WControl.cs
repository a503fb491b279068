namespace O4W
{
    /// <summary>
    /// An editor page whose edits the host's Undo and Redo commands reach.
    /// </summary>
    public interface IO4WControl
    {
        bool CanUndo();
        bool CanRedo();
        void Undo();
        void Redo();
    }
}

namespace IxvoRix
{
    /// <summary>
    /// Member order fixes the underlying integer values; inserting or reordering changes any stored
    /// or marshalled value.
    /// </summary>
    public enum SSType
    {
        asio,
        mme,
        wasapi,
        aether,
        bkslm,
        none,
        amphion
    }
}

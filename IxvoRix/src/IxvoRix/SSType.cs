/*
 * Names the sound system kinds. Later entries are aliases that share an earlier member's value, so
 * Enum.Parse accepts several spellings for one kind.
 */
namespace IxvoRix
{
    public enum SSType
    {
        asio,
        mme,
        wasapi,
        aether,
        bkslm,
        none,
        amphion,
        ASIO = asio, Asio = asio,
        CORE = wasapi, Core = wasapi, CoreAudio = wasapi,
        AETHER = aether, Aether = aether, BK8010 = aether,
        SLM = bkslm, Bk = bkslm, BK8000 = bkslm,
        NONE = none, None = none, NoDevice = none,
        AMPION = amphion, Amphion = amphion, ClioSoft = amphion,
        IAsio2 = asio,
    }
}

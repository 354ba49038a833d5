/// <summary>
/// Holds compile-time flags, one per logging area such as audio, ads, SDK and object pool, all set
/// to false; as const values they are baked into every place that reads them.
/// </summary>
public class LogConst : UnityEngine.MonoBehaviour
{
    public const bool LOG_DEBUG = false;
    public const bool GAME_DEBUG = false;
    public const bool LOAD_SPRITE_LOG = false;
    public const bool LANGUAGE_LOG = false;
    public const bool TK_LOG = false;
    public const bool AD_LOG = false;
    public const bool FSM_LOG = false;
    public const bool AUDIO_LOG = false;
    public const bool OBJPOOL_LOG = false;
    public const bool DATA_CONFIG_LOG = false;
    public const bool SINGLE_LOG = false;
    public const bool CHANNEL_LOG = false;
    public const bool SDK_LOG = false;
}

/*
 * Wraps only the character's id in a PCharacter and builds a code-1025 request with it as the sole
 * parameter.
 */
using com.tellaren.legend.net.protocol;

/// <summary>
/// 进化 
/// </summary>
public class CharacterEvolveRequest : GRequest
{
    public CharacterEvolveRequest(CharacterData main)
    {
        PCharacter _characters = new PCharacter();
        _characters.id = main.id;

        SocketRequest = g.net.GSocketRequest.Build(1025, _characters);
    }
}

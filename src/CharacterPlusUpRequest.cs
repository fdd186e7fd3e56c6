/*
 * Builds an empty code-1026 request and then adds a PCharacter holding only the character's id as
 * its one parameter.
 */
using com.tellaren.legend.net.protocol;
using UnityEngine;

/// <summary>
/// 追加属性培养
/// </summary>
public class CharacterPlusUpRequest : GRequest
{
    public CharacterPlusUpRequest(CharacterData main)
    {
        PCharacter _characters = new PCharacter();
        _characters.id = main.id;

        SocketRequest = g.net.GSocketRequest.Build(1026);
        SocketRequest.addPram(_characters);
    }
}

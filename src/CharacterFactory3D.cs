/*
 * A lazily created singleton that builds battle actors and loads character prefabs. Prefab paths
 * are a folder prefix plus the integer value of the CharacterType. For example, type 12 gives
 * "Char/12", "CharOutBattle/12" or, for the world map, "Char/12H". CreateCharacter pairs a data
 * actor, chosen by slot and boss flag, with its loaded battle model. The destroy method rebuilds
 * the same "Char/" path for Util3D.
 */
using System.Collections;
using System.Collections.Generic;
using legend.battle.logic;
using UnityEngine;

public class CharacterFactory3D
{
    protected static CharacterFactory3D instance = null;

    public static CharacterFactory3D GetInstance()
    {
        if (instance == null)
        {
            instance = new CharacterFactory3D();
        }
        return instance;
    }

    /// <summary>
    /// 返回角色对象,该对象包含角色数据,非角色3d模型对象，与角色3d模型对象非1:1关系
    ///角色模型对象
    /// </summary>
    public Actor3D CreatActor3D(Character ch)
    {
        Actor3D testa;
        // Slots above 5 (6 to 11) are treated as the enemy side, with a separate class for boss
        // enemies. Slots 0 to 5 get a plain Actor3D.
        if (ch.PosID > 5)
        {
            if (ch.IsFiendBoss())
            {
                testa = new EnemyBoss();
            }
            else 
            {
                testa = new Enemy3D();
            }            
        }
        else
        {
            testa = new Actor3D();
        }
        testa.character = ch;
        return testa;
    }

    public Actor3D CreateCharacter(Character ch)
    {
        // CharacterType.None means there is no character, so null is returned and nothing is
        // loaded.
        if (ch.cType == CharacterType.None)
        {
            return null;
        }

        Actor3D character = CreatActor3D(ch);       
        character.SetObject(CreateCharacterBattleObject(ch.cType));
        return character;
    }

    public Actor3D CreateCharacter(CharacterType charType, int colorID)
    {
        if (charType == CharacterType.None)
        {
            return null;
        }
        // This overload builds a plain Actor3D with no Character data attached.
        Actor3D character = new Actor3D();
        character.SetObject(CreateCharacterBattleObject(charType));
        return character;
    }

    public IEnumerator CreateCharacter(CharacterType charType, Actor3D actor3d)
    {
        if (charType == CharacterType.None)
        {
            yield break;
        }
        // Loads directly from "Char/" without the try/catch used by CreateCharacterObject, so a
        // load error propagates to the coroutine.
        GameObject obj = Util3D.CreatePrefabGameObject("Char/" + ((int)charType).ToString(), string.Empty);
        actor3d.SetObject(obj);

        yield return 0;
    }


    public void DestroyCharacterBattleObject(GameObject obj, CharacterType charType)
    {
        // Builds the same path used when the object was created, so Util3D receives the source the
        // object came from.
        string fileSource = "Char/" + ((int)charType).ToString();
        Util3D.DestroyGameObject(obj, fileSource);
    }
    /// <summary>
    /// 创建战斗用角色对象
    /// </summary>
    public GameObject CreateCharacterBattleObject(CharacterType charType)
    {
        return CreateCharacterObject(charType, "Char/");        
    }

    public GameObject CreateCharacterObjectOutBattle(CharacterType charType)
    {
        return CreateCharacterObject(charType, "CharOutBattle/");
    }

    /// <summary>
    /// 创建角色
    /// </summary>
    private GameObject CreateCharacterObject(CharacterType charType,string fileSource)
    {
        string name = fileSource + ((int)charType).ToString();
        GameObject obj = null; 
        try
        {
            obj = Util3D.CreatePrefabGameObject(name, string.Empty);
        }
        catch
        {
            Debug.Log("Character " + charType + " Is Null.");
        }  
        return obj;
    }

    /// <summary>
    /// 创建角色世界大地图用
    /// </summary>
    /// <param name="charType"></param>
    /// <returns></returns>
    public GameObject CreateHCharacterObject(CharacterType charType)
    {
        // The "H" suffix selects the world-map model. There is no try/catch here, unlike
        // CreateCharacterObject.
        string name = "Char/" + ((int)charType).ToString() + "H";
        GameObject obj = null;
        obj = Util3D.CreatePrefabGameObject(name, string.Empty);        
        return obj;
    }
}

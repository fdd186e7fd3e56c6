/*
 * Holds one tutorial definition built from text: its type, a '|'-separated list of level names, a
 * '|'-separated list of numeric prerequisite tutorial types, and a ';'-separated command script.
 * The TutorialData constructor strips all whitespace from the script, splits it into statements
 * and passes each non-empty one to the string constructor of the nested Command. That constructor
 * turns 'sign:Mnemonic>arg,arg' into a byte commandId and an args array, storing each argument
 * that parses as an int as an int and the rest as strings. Commands can also be built directly
 * from a CommandType and arguments, as ThirdBattleTutorial does.
 */
using Libra.Unity;
using System.Collections.Generic;
using UnityEngine;


public class TutorialData
{

    public class Command : BaseTutorialCommand 
    {
        /// <summary>
        /// Values are stored as bytes in commandId and read back by casting, so declaration order
        /// sets each numeric id; inserting a member shifts every later id.
        /// </summary>
        public enum CommandType
        {
            Dialog,
            Click,
            ClickCom,
            ClickBuilding,
            LoadPrefab,
            CheckUI,
            CheckScene,
            WaitUI,
            WaitScene,
            WaitTime,
            WaitForScreenFadeout,
            Custom,

            Story,
            PlayBgm,
        }
        public Command(string _sign, CommandType _commandType, params object[] _args) :
            base((byte)_commandType, _args)
        {
            sign = _sign;
        }

        public Command(string commandStr)
        {
            // The first ':' piece becomes the sign and the second the content, and anything after
            // a second ':' is dropped; 'intro:WaitTime>3' gives sign 'intro' and content
            // 'WaitTime>3'.
            string[] commandArray = commandStr.Split(new char[] { ':' });
            string commandContent = string.Empty;
            if (commandArray.Length > 1)
            {
                sign = commandArray[0];
                commandContent = commandArray[1];
            }
            else
            {
                sign = string.Empty;
                commandContent = commandArray[0];
            }

            Debug.Log("commandContent " + commandContent);
            // The content must contain '>', otherwise indexing [1] throws
            // IndexOutOfRangeException; text after a second '>' is ignored.
            string[] contentArray = commandContent.Split(new char[] {'>'});
            string commandMnmonic = contentArray[0];
            string parameter = contentArray[1];

            // An unknown mnemonic leaves commandId at its default.
            if (commandMnmonic.Equals("Dialog"))
            {
                commandId = (byte)CommandType.Dialog;
            }
            else if(commandMnmonic.Equals("Click"))
            {
                commandId = (byte)CommandType.Click;
            }
            else if (commandMnmonic.Equals("ClickCom"))
            {
                commandId = (byte)CommandType.ClickCom;
            }
            else if (commandMnmonic.Equals("ClickBuilding"))
            {
                commandId = (byte)CommandType.ClickBuilding;
            }
            else if (commandMnmonic.Equals("LoadPrefab"))
            {
                commandId = (byte)CommandType.LoadPrefab;
            }
            else if (commandMnmonic.Equals("CheckUI"))
            {
                commandId = (byte)CommandType.CheckUI;
            }
            else if (commandMnmonic.Equals("CheckScene"))
            {
                commandId = (byte)CommandType.CheckScene;
            }
            else if (commandMnmonic.Equals("WaitScene"))
            {
                commandId = (byte)CommandType.WaitScene;
            }
            else if (commandMnmonic.Equals("WaitUI"))
            {
                commandId = (byte)CommandType.WaitUI;
            }
            else if (commandMnmonic.Equals("WaitTime"))
            {
                commandId = (byte)CommandType.WaitTime;
            }
            else if (commandMnmonic.Equals("WaitForScreenFadeout"))
            {
                commandId = (byte)CommandType.WaitForScreenFadeout;
            }
            else if (commandMnmonic.Equals("Custom"))
            {
                commandId = (byte)CommandType.Custom;
            }
            else if (commandMnmonic.Equals("Story"))
            {
                commandId = (byte)CommandType.Story;
            }
            else if (commandMnmonic.Equals("PlayBgm"))
            {
                commandId = (byte)CommandType.PlayBgm;
            }

            // 'ClickBuilding>MainTask,5' yields args ['MainTask', 5] with 5 boxed as int, while
            // '0.4' fails int.TryParse and stays the string '0.4'; an empty parameter becomes a
            // single empty-string argument.
            string[] parameterArray = parameter.Split(new char[] { ',' });
            int length = parameterArray.Length;
            args = new object[length];
            for (int index = 0; index < length; index++)
            {
                int intValue = 0;
                if (int.TryParse(parameterArray[index], out intValue))
                {
                    args[index] = intValue;
                }
                else
                {
                    args[index] = parameterArray[index];
                }
            }
            
        }

        public Command()
        {
        }
        public string sign
        {
            get;
            set;
        }
        public CommandType commandType
        {
            get
            {
                // Any byte casts successfully, so an id outside the enum gives an unnamed
                // CommandType value instead of an error.
                return (CommandType)commandId;
            }
        }
    }

    private List<string> m_LevelNameList = new List<string>();

    private TutorialType m_TutorialType = TutorialType.None;

    private List<TutorialType> m_PrevTutorialsFinish = new List<TutorialType>();

    private List<BaseTutorialCommand> m_CommandList = new List<BaseTutorialCommand>();

    public TutorialData(TutorialType tutorialType, string levelName, string prevTutorialsFinish, string command)
    {
        m_TutorialType = tutorialType;

        // A null or empty levelName leaves the list empty; 'a||b' keeps an empty entry between the
        // bars.
        if (! string.IsNullOrEmpty( levelName))
        {
            string[] strArray = levelName.Split(new char[] { '|' });
            foreach (string str in strArray)
            {
                m_LevelNameList.Add(str);
            }
        }

        if (!string.IsNullOrEmpty(prevTutorialsFinish))
        {
            string[] typeArray = prevTutorialsFinish.Split(new char[] { '|' });
            foreach (string typeText in typeArray)
            {
                // Each entry must be an integer string, since int.Parse throws FormatException
                // otherwise, and the number is cast to TutorialType without a range check.
                m_PrevTutorialsFinish.Add((TutorialType)int.Parse(typeText));
            }
        }

        // Removes every space, tab and line break, so string arguments cannot keep spaces, and
        // command must not be null or Replace throws.
        command = command.Replace("\n", string.Empty)
            .Replace(" ", string.Empty)
            .Replace("\t", string.Empty)
            .Replace("\r", string.Empty);
        string[] commandArray = command.Split(new char[] { ';' });
        foreach (string commandStr in commandArray)
        {
            // Empty statements, such as the one after a trailing ';', are skipped.
            if (! string.IsNullOrEmpty( commandStr))
            {
                m_CommandList.Add(new Command(commandStr));
            }
        }
    }

    public TutorialType tutorialType
    {
        get
        {
            return m_TutorialType;
        }
    }

    public List<TutorialType> prevTutorialsFinish
    {
        get
        {
            return m_PrevTutorialsFinish;
        }
    }
    public List<string> levelNameList
    {
        get
        {
            return m_LevelNameList;
        }
    }

    /// <summary>
    /// Returns the live list, so callers that modify it change this definition.
    /// </summary>
    public List<BaseTutorialCommand> commandList
    {
        get
        {
            return m_CommandList;
        }
    }

    public bool isFinish
    {
        get;
        set;
    }
}

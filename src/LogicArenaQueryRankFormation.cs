/*
 * Shows the formation from the PActorContent given to the constructor. The escape and confirm
 * actions both close the view. Start and Update are empty.
 */
using Libra;

using Libra.Unity;

using Libra.Unity.UI;

using com.tellaren.legend.net.protocol;



public class LogicArenaQueryRankFormation : LIBUnityUIObj<UIArenaQueryRankFormation>

{

	private PActorContent _ActorContent;



	/// <summary>
	/// The content is stored here and passed to the UI in OnCreate.
	/// </summary>
	public LogicArenaQueryRankFormation(PActorContent actorContent)

		: base()

	{

		this._ActorContent = actorContent;

	}

	

	protected override void OnCreate()

	{

		base.OnCreate();



		SetPrefab("UI/Arena/UIArenaQueryRankFormation");

		UIScript.SetFormation (_ActorContent);

		UIScript.onEsc = delegate {

			Finish ();

		};

		

		UIScript.onConfrim = delegate() {

			Finish();

		};

	}



	protected override void OnDestroy()

	{

		base.OnDestroy();

	}



	void Start ()

	{

			

	}



	void Update ()

	{

			

	}

}

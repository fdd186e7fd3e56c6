/*
 * Assigning SocketResponse stores it, sets ResponseID from its protocol code and then calls the
 * OnGetData hook that subclasses override.
 */
using Libra.Unity;
using g.net;
using UnityEngine;

public class GResponse : LResponse
{
	private  GSocketResponse mSocketResponse;

	public  GSocketResponse SocketResponse
	{
		get
		{
			return mSocketResponse;
		}
		set
		{
			mSocketResponse = value;
			this.ResponseID = mSocketResponse.GetProtocolCode();
            this.OnGetData();
		}
	} 

	protected virtual void OnGetData()
	{
		
	}

}

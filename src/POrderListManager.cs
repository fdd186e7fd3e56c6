/*
 * Holds one lazily created shared instance, whose order packer starts out with an empty list of
 * gathered order lists.
 */
using System.Collections.Generic;
using com.battle.check;

public class POrderListManager
{
    static private POrderListManager instance;

	public POrdersPacker orderPacker = new POrdersPacker();
	public POrderListManager(){
		orderPacker.ordersPack = new List<POrdersListGather>();
	}

    static public POrderListManager getInstance()
    {
        
		if(instance == null){
			instance = new POrderListManager();
		}
		return instance;
    }
}

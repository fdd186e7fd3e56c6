/*
 * Stores a group of protocol objects under a string key and rebuilds them later. Save writes a
 * one-byte count, then for each object a one-byte class id followed by that object's own
 * serialized fields. Load reads the same layout, creating each object from its id through the
 * factory before letting it read its fields.
 */
using com.tellaren.legend.net.protocol;
using g.net;
using g.save;
using g.utils;
using System.Text;

public class ProtocolDataLocalCacheUtil {
    
    private static GPFactory factory = new GPFactory(GProtocolFactory.newInstance);
	
	public static void SetSavePath(string path) {
        SaveDataByKeyValue.SetSavePath(path);
    }

    public static void Save(string key, params GProtocolClass[] paramArray) {
        GByteBuf buf = new GByteBuf();
        // The byte casts keep only the low eight bits, so 256 objects would be stored as a count
        // of 0 and class ids above 255 would wrap.
        buf.WriteByte((byte)paramArray.Length);
        foreach (var item in paramArray) {
            buf.WriteByte((byte)item.cid());
            item.write(buf);
        }
        byte[] data = buf.ReadBytes(buf.WriteOffset());
        SaveDataByKeyValue.SetBytes(key, data);
    }

    public static GProtocolClass[] Load(string key) {
        byte[] data = SaveDataByKeyValue.GetBytes(key);
        if (data != null) {
            GByteBuf buf = new GByteBuf(data);
            byte count = buf.ReadByte();
            var retClass = new GProtocolClass[count];
            for (int i = 0; i < count; ++i) {
                byte id = buf.ReadByte();
                var pro = factory(id);
                pro.read(buf);
                retClass[i] = pro;
            }
            return retClass;
        }
        return null;

    }

    public static void Clear(string key) {
        SaveDataByKeyValue.DeleteKey(key);
    }

}

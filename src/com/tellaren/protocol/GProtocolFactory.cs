/*
 * Maps a one-byte class id to a new, empty protocol record of the matching type so incoming data
 * can be read into it. Each case number equals the cid() of the class it builds, and an id with no
 * case yields null.
 */
using g.net;
using com.tellaren.protocol;
namespace com.tellaren.protocol{
    internal class GProtocolFactory{
        public GProtocolFactory(){
        }
        public static GProtocolClass newInstance(byte cid){
            GProtocolClass protocol = null;
            switch(cid){
                case 1:
                    protocol = new PConnectSucceed();
                    break;
                case 2:
                    protocol = new PBaseResult();
                    break;
                case 3:
                    protocol = new PLogin();
                    break;
                case 4:
                    protocol = new PPing();
                    break;
                case 5:
                    protocol = new PActorContent();
                    break;
                case 6:
                    protocol = new PChatConnect();
                    break;
                case 7:
                    protocol = new PChatMessage();
                    break;
                case 8:
                    protocol = new PChatChannel();
                    break;
            }
            // Callers must check for null before calling read on the result.
            return protocol;
        }
    }
}

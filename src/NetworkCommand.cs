/// <summary>
/// Reply ids of the collection event; the values are those of ProtocolID.
/// </summary>
public enum NetworkCommand
{
	GetCollectionAllResponse = ProtocolID.GET_COLLECTION_ALLCOMMAND
}

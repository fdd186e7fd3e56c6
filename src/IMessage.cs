/// <summary>
/// Carries a fixed Name together with a Body and a Type that holders may replace.
/// </summary>
public interface IMessage
{
	string Name { get; }

	object Body { get; set; }

	string Type { get; set; }
}

/*
 * Contract for a model holding a parameter string, readable and settable per id.
 */
namespace GarreRia
{
	public interface IParameterOddsModel
	{
		string Parameter { get; set; }

		string ParameterForId(string id);
		bool SetParameter(string parameter, string id);
	}
}

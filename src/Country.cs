/// <summary>
/// Maps a country ID to its display name through a fixed table of 85 names, from 0 (Canada) to 84
/// (China) in table order.
/// </summary>
public class Country
{
	// Display names of the map's countries, indexed by country ID.
	static readonly string[] k_CountryNames =
	{
		"Canada", "UK", "Norway", "Sweden", "Finland", "Denmark", "Benelux",
		"France", "West Germany", "East Germany", "Poland", "Czechoslovakia", "Austria", "Hungary",
		"Yugoslavia", "Romania", "Bulgaria", "Greece", "Italy", "Spain/Portugal", "Turkey",
		"Lebanon", "Syria", "Israel", "Iraq", "Iran", "Libya", "Egypt", "Jordan", "Gulf States", "Saudi Arabia",
		"Afghanistan", "Pakistan", "India", "Burma", "Laos/Cambodia", "Thailand", "Vietnam", "Malaysia",
		"Indonesia", "Philippines", "Japan", "South Korea", "North Korea", "Taiwan", "Australia",
		"Algeria", "Morocco", "Tunisia", "West African States", "Ivory Coast", "Saharan States",
		"Nigeria", "Cameroon", "Zaire", "Angola", "South Africa", "Botswana", "Zimbabwe",
		"SE African States", "Kenya", "Somalia", "Ethiopia", "Sudan",
		"Mexico", "Guatemala", "El Salvador", "Honduras", "Costa Rica", "Panama", "Nicaragua",
		"Cuba", "Haiti", "Dominican Republic",
		"Venezuela", "Colombia", "Ecuador", "Peru", "Bolivia", "Chile", "Argentina", "Paraguay", "Uruguay", "Brazil",
		"China",
	};

	public static string GetCountryDisplayName(int countryID)
	{
		// An ID outside 0 to 84 throws IndexOutOfRangeException. The table order is the numbering,
		// so inserting a name shifts every later ID. For example, 22 gives Syria and 25 gives
		// Iran, as the tests' log details expect.
		return k_CountryNames[countryID];
	}
}

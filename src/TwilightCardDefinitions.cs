/// <summary>
/// Turns a card index into its title through a fixed table of 110 titles, with indexes 0 to 109.
/// </summary>
public class TwilightCardDefinitions
{
	// Card titles in the deck's order. The card index is the instance ID - 100, so index 0 is the
	// first card.
	static readonly string[] k_CardNames =
	{
		"Asia Scoring", "Europe Scoring", "Middle East Scoring", "Duck and Cover", "Five Year Plan",
		"The China Card", "Socialist Governments", "Fidel", "Vietnam Revolts", "Blockade",
		"Korean War", "Romanian Abdication", "Arab-Israeli War", "COMECON", "Nasser",
		"Warsaw Pact Formed", "De Gaulle Leads France", "Captured Nazi Scientist", "Truman Doctrine", "Olympic Games",
		"NATO", "Independent Reds", "Marshall Plan", "Indo-Pakistani War", "Containment",
		"CIA Created", "US/Japan Mutual Defense Pact", "Suez Crisis", "East European Unrest", "Decolonization",
		"Red Scare/Purge", "UN Intervention", "De-Stalinization", "Nuclear Test Ban", "Formosan Resolution",
		"Brush War", "Central America Scoring", "Southeast Asia Scoring", "Arms Race", "Cuban Missile Crisis",
		"Nuclear Subs", "Quagmire", "SALT Negotiations", "Bear Trap", "Summit",
		"How I Learned to Stop Worrying", "Junta", "Kitchen Debates", "Missile Envy", "We Will Bury You",
		"Brezhnev Doctrine", "Portuguese Empire Crumbles", "South African Unrest", "Allende", "Willy Brandt",
		"Muslim Revolution", "ABM Treaty", "Cultural Revolution", "Flower Power", "U2 Incident",
		"OPEC", "Lone Gunman", "Colonial Rear Guards", "Panama Canal Returned", "Camp David Accords",
		"Puppet Governments", "Grain Sales to Soviets", "John Paul II Elected Pope", "Latin American Death Squads", "OAS Founded",
		"Nixon Plays the China Card", "Sadat Expels Soviets", "Shuttle Diplomacy", "The Voice of America", "Liberation Theology",
		"Ussuri River Skirmish", "Ask Not What Your Country Can Do For You", "Alliance for Progress", "Africa Scoring", "One Small Step",
		"South America Scoring", "Iranian Hostage Crisis", "The Iron Lady", "Reagan Bombs Libya", "Star Wars",
		"North Sea Oil", "The Reformer", "Marine Barracks Bombing", "Soviets Shoot Down KAL-007", "Glasnost",
		"Ortega Elected in Nicaragua", "Terrorism", "Iran-Contra Scandal", "Chernobyl", "Latin American Debt Crisis",
		"Tear Down This Wall", "An Evil Empire", "Aldrich Ames Remix", "Pershing II Deployed", "Wargames",
		"Solidarity", "Iran-Iraq War", "Defectors", "The Cambridge Five", "Special Relationship",
		"NORAD", "Che", "Our Man in Tehran", "Yuri and Samantha", "AWACS Sale to Saudis",
	};

	/// <summary>
	/// Takes the index, not the instance ID. The tests' instance 113 arrives here as 13 and gives
	/// COMECON, and 124 arrives as 24 and gives Containment, matching the names those tests expect.
	/// </summary>
	public static string GetCardName(int cardIndex)
	{
		// An index outside 0 to 109 throws IndexOutOfRangeException, and so does an instance ID
		// passed without subtracting 100. The array order is the numbering, so reordering or
		// inserting titles renames every later card.
		return k_CardNames[cardIndex];
	}
}

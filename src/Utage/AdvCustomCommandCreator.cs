using Utage;

namespace Utage
{
	/// <summary>
	/// Creates this game's command from a scenario row by its Command cell; null for any other ID.
	/// </summary>
	public static class AdvCustomCommandCreator
	{
		public static AdvCommand Create(StringGridRow row, AdvSettingDataManager dataManager)
		{
			switch (row[AdvColumnName.Command])
			{
				case "Pink":
					return new AdvCommandPink(row, dataManager);
				case "StopPink":
					return new AdvCommandStopPink(row, dataManager);
				case "EndPage":
					return new AdvCommandEndPage(row);
				default:
					return null;
			}
		}
	}
}

/*
 * Script command that fades out the scene's pink particle effect, with the fade time read from the
 * row's Arg6 cell.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Utage;

namespace Utage
{
	/// <summary>
	/// StopPinkコマンドの解析
	/// </summary>
	internal class AdvCommandStopPink : AdvCommand
	{
		float time;

		public AdvCommandStopPink(StringGridRow row, AdvSettingDataManager dataManager)
			: base(row)
		{
			time = ParseCellOptional<float>(AdvColumnName.Arg6, 0.2f);
		}

		public override void DoCommand(AdvEngine engine)
		{
			// The manager is found at run time, not when the row is parsed.
			UnityEngine.Object.FindObjectOfType<PinkParticleManager>().FadeOut(time);
		}
	}
}

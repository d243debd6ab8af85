/*
 * Script command that fades in the scene's pink particle effect, reading the fade time from the
 * Arg6 cell of its row.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Utage;

namespace Utage
{
	/// <summary>
	/// Pinkコマンドの解析
	/// </summary>
	internal class AdvCommandPink : AdvCommand
	{
		float time;
		public AdvCommandPink(StringGridRow row, AdvSettingDataManager dataManager)
			: base(row)
		{
			// Falls back to 0.2 when Arg6 is not given.
			time = ParseCellOptional<float>(AdvColumnName.Arg6,0.2f);
	 			
		}

		public override void DoCommand(AdvEngine engine)
		{
			UnityEngine.Object.FindObjectOfType<PinkParticleManager>().FadeIn(time);
		}

	}
}

/*
 * Script command that does nothing when run and only marks its row as a page end.
 */
using UnityEngine;
using UnityEngine.UI;
using Utage;

namespace Utage
{
	internal class AdvCommandEndPage : AdvCommand
	{
		public AdvCommandEndPage(StringGridRow row)
			: base(row)
		{ 		
		}

		public override void DoCommand(AdvEngine engine)
		{
		}

		public override bool IsTypePageEnd()
		{
			return true;
		}
	}
}

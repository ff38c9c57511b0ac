/*
 * Player avatar whose stats and acts come from the global player manager. TotalStatus is rebuilt
 * on every read from equipped status plus all buff statuses, so buff expiry and equipment changes
 * show up on the next read.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerAvator : Avator {

	public override string Name {
		get {
			return baseName;
		}
	}
	public Status TotalBuff {
		get {
			Status totalBuff = new Status ();
			foreach (Buff b in buffs) {
				totalBuff.Add (b.status);
			}
			return totalBuff;
		}
	}

	public override List<Act> Acts {
		get {
			return GameMgr.instance.player.Acts();
		}
	}

	public override Status TotalStatus {
		get {
			Status status = new Status();
			// basic status
			status.Add (GameMgr.instance.player.EquippedStatus());
			// buff
			status.Add (TotalBuff);
			return status;
		}
	}
	public override void MotionDeath() {
	}
}

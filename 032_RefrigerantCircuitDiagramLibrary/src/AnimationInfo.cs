namespace RefrigerantCircuitDiagramLibrary {

	/// <summary>
	/// アニメーション情報
	/// </summary>
	public class AnimationInfo {

		/// <summary>
		/// 監理用番号(通番)
		/// </summary>
		public string ID {
			get ;
			set ;
		}

		/// <summary>
		/// リビジョン（改定履歴）番号
		/// </summary>
		public int Revision {
			get ;
			set ;
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public AnimationInfo() {
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="id">監理用番号</param>
		/// <param name="revision">リビジョン(改定履歴)番号</param>
		public AnimationInfo(string id, int revision) {
			// Holds a reference to a master by its ID and the revision it was taken at; it has no
			// link to the loaded AnimationMaster object.
			this.ID = id;
			this.Revision = revision;
		}
	}
}

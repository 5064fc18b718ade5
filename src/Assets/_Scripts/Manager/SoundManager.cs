/*
 * Plays game audio through two sources: a commentary source for match-start, shot, out,
 * ball-in-air, miss, win and lose lines, and a crowd source for cheering. Each commentary method
 * first checks whether the commentary source is playing and does nothing if it is, so a new line
 * is dropped rather than laid over one in progress. Methods that pick from a clip array skip an
 * empty array and otherwise draw a random index within its bounds. Shot lines are chosen by two
 * keys: the striker's current BatsmanShot, read from GameManager at call time, and the ShotType
 * passed in.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	#region Public Fields

	[Header("AudioSource")]
	[SerializeField]
	private AudioSource m_CommentaryAudioSource;

	[SerializeField]
	private AudioSource m_CrowdCheerAudioSource;

	#endregion

	#region Private Fields

	[Header("Audios Clips")]
	[SerializeField]
	private AudioClip[] m_MatchStartAudio;

	[SerializeField]
	private ShotCommentary m_ShotCommentary;

	[SerializeField]
	private OutAudio m_OutAudio;

	[SerializeField]
	private AudioClip m_BallInAir;

	/// <summary>
	/// Pools for misses, losses and wins; an empty array leaves that event silent.
	/// </summary>
	[SerializeField]
	private AudioClip[] m_BallMissed;

	[SerializeField]
	private AudioClip[] m_LoseAudio;

	[SerializeField]
	private AudioClip[] m_WinAudio;

	#endregion

	#region Static Fields

	private static SoundManager _instance;

	#endregion

	#region Public Properties

	public static SoundManager Instance
	{
		get
		{
			// Found with FindObjectOfType on first use and cached; while no SoundManager is in the
			// scene this stays null and the search repeats on the next access.
			if(_instance == null)
			{
				_instance = FindObjectOfType<SoundManager>();
			}
			return _instance;
		}
	}

	#endregion

	#region Commentary Methods

	public void PlayMatchStartAudio()
	{
		// Random.Range with int arguments excludes the maximum, so with 4 clips the index is 0 to
		// 3. With no clips it returns 0, and the Length check below short-circuits before that
		// index is read.
		int _rand = Random.Range(0, m_MatchStartAudio.Length);

		// Unlike the other pickers, this one also skips a null slot in the array.
		if(!m_CommentaryAudioSource.isPlaying && m_MatchStartAudio.Length > 0 && m_MatchStartAudio[_rand] != null)
		{
			m_CommentaryAudioSource.PlayOneShot(m_MatchStartAudio[_rand]);
		}
	}

	/// <summary>
	/// The shot itself is not a parameter: it comes from the striker, so that shot must already be
	/// set when this is called.
	/// </summary>
	public void PlayCommentary(ShotType shotType)
	{
		if(!m_CommentaryAudioSource.isPlaying)
		{
			// Stays 0 when no branch draws, and is read only inside a branch that has just
			// assigned it.
			int _rand = 0;
			// BatsmanShot.None, or any shot without a case, plays nothing. Within each shot,
			// ShotType values other than the three handled also play nothing.
			switch(GameManager.Instance.BatsmanStriker.BatsmanShot)
			{
				case BatsmanShot.LateCut:
					switch(shotType)
					{
						case ShotType.StraighToTheFielder:
							// Every branch of this nested switch repeats the same pattern: skip an
							// empty pool, otherwise play a random clip from it.
							if(m_ShotCommentary.lateCut.straighToTheFielder.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.lateCut.straighToTheFielder.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.lateCut.straighToTheFielder[_rand]);
							}
							break;

						case ShotType.Four:
							if(m_ShotCommentary.lateCut.four.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.lateCut.four.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.lateCut.four[_rand]);
							}
							break;

						case ShotType.Six:
							if(m_ShotCommentary.lateCut.six.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.lateCut.six.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.lateCut.six[_rand]);
							}
							break;
					}
					break;

				case BatsmanShot.Cut:
					switch(shotType)
					{
						case ShotType.StraighToTheFielder:
							if(m_ShotCommentary.cut.straighToTheFielder.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.cut.straighToTheFielder.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.cut.straighToTheFielder[_rand]);
							}
							break;

						case ShotType.Four:
							if(m_ShotCommentary.cut.four.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.cut.four.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.cut.four[_rand]);
							}
							break;

						case ShotType.Six:
							if(m_ShotCommentary.cut.six.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.cut.six.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.cut.six[_rand]);
							}
							break;
					}
					break;

				case BatsmanShot.SquareCut:
					switch(shotType)
					{
						case ShotType.StraighToTheFielder:
							if(m_ShotCommentary.squareCut.straighToTheFielder.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.squareCut.straighToTheFielder.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.squareCut.straighToTheFielder[_rand]);
							}
							break;

						case ShotType.Four:
							if(m_ShotCommentary.squareCut.four.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.squareCut.four.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.squareCut.four[_rand]);
							}
							break;

						case ShotType.Six:
							if(m_ShotCommentary.squareCut.six.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.squareCut.six.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.squareCut.six[_rand]);
							}
							break;
					}
					break;

				case BatsmanShot.CoverDrive:
					switch(shotType)
					{
						case ShotType.StraighToTheFielder:
							if(m_ShotCommentary.coverDrive.straighToTheFielder.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.coverDrive.straighToTheFielder.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.coverDrive.straighToTheFielder[_rand]);
							}
							break;

						case ShotType.Four:
							if(m_ShotCommentary.coverDrive.four.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.coverDrive.four.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.coverDrive.four[_rand]);
							}
							break;

						case ShotType.Six:
							if(m_ShotCommentary.coverDrive.six.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.coverDrive.six.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.coverDrive.six[_rand]);
							}
							break;
					}
					break;

				case BatsmanShot.StraightDrive:
					switch(shotType)
					{
						case ShotType.StraighToTheFielder:
							if(m_ShotCommentary.straightDrive.straighToTheFielder.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.straightDrive.straighToTheFielder.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.straightDrive.straighToTheFielder[_rand]);
							}
							break;

						case ShotType.Four:
							if(m_ShotCommentary.straightDrive.four.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.straightDrive.four.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.straightDrive.four[_rand]);
							}
							break;

						case ShotType.Six:
							if(m_ShotCommentary.straightDrive.six.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.straightDrive.six.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.straightDrive.six[_rand]);
							}
							break;
					}
					break;

				case BatsmanShot.OnDrive:
					switch(shotType)
					{
						case ShotType.StraighToTheFielder:
							if(m_ShotCommentary.onDrive.straighToTheFielder.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.onDrive.straighToTheFielder.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.onDrive.straighToTheFielder[_rand]);
							}
							break;

						case ShotType.Four:
							if(m_ShotCommentary.onDrive.four.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.onDrive.four.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.onDrive.four[_rand]);
							}
							break;

						case ShotType.Six:
							if(m_ShotCommentary.onDrive.six.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.onDrive.six.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.onDrive.six[_rand]);
							}
							break;
					}
					break;

				// Example: for Pull with ShotType.Four and three clips in pull.four, the draw is
				// 0, 1 or 2 and that clip plays once.
				case BatsmanShot.Pull:
					switch(shotType)
					{
						case ShotType.StraighToTheFielder:
							if(m_ShotCommentary.pull.straighToTheFielder.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.pull.straighToTheFielder.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.pull.straighToTheFielder[_rand]);
							}
							break;

						case ShotType.Four:
							if(m_ShotCommentary.pull.four.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.pull.four.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.pull.four[_rand]);
							}
							break;

						case ShotType.Six:
							if(m_ShotCommentary.pull.six.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.pull.six.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.pull.six[_rand]);
							}
							break;
					}
					break;

				case BatsmanShot.Hook:
					switch(shotType)
					{
						case ShotType.StraighToTheFielder:
							if(m_ShotCommentary.hook.straighToTheFielder.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.hook.straighToTheFielder.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.hook.straighToTheFielder[_rand]);
							}
							break;

						case ShotType.Four:
							if(m_ShotCommentary.hook.four.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.hook.four.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.hook.four[_rand]);
							}
							break;

						case ShotType.Six:
							if(m_ShotCommentary.hook.six.Length > 0)
							{
								_rand = Random.Range(0, m_ShotCommentary.hook.six.Length);
								m_CommentaryAudioSource.PlayOneShot(m_ShotCommentary.hook.six[_rand]);
							}
							break;
					}
					break;
			}
		}
	}

	public void PlayBallInAirAudio()
	{
		// Uses a single fixed clip rather than a pool, and skips it when none is assigned.
		if(!m_CommentaryAudioSource.isPlaying && m_BallInAir != null)
		{
			m_CommentaryAudioSource.PlayOneShot(m_BallInAir);
		}
	}

	/// <summary>
	/// Chooses by how the batsman was out; any OutType other than Catch and Bowled plays nothing.
	/// </summary>
	public void PlayCommentary(OutType outType)
	{
		if(!m_CommentaryAudioSource.isPlaying)
		{
			int _rand = 0;
			switch (outType)
			{
				case OutType.Catch:
					if (m_OutAudio.catchAudio.Length > 0)
					{
						_rand = Random.Range(0, m_OutAudio.catchAudio.Length);
						m_CommentaryAudioSource.PlayOneShot(m_OutAudio.catchAudio[_rand]);
					}
					break;

				case OutType.Bowled:
					if (m_OutAudio.bowledAudio.Length > 0)
					{
						_rand = Random.Range(0, m_OutAudio.bowledAudio.Length);
						m_CommentaryAudioSource.PlayOneShot(m_OutAudio.bowledAudio[_rand]);
					}
					break;
			}
		}
	}

	public void PlayBallMissAudio()
	{
		// Uses the same gate as the other methods: nothing plays while commentary is running, and
		// an empty pool is skipped.
		if(!m_CommentaryAudioSource.isPlaying && m_BallMissed.Length > 0)
		{
			int _rand = Random.Range(0, m_BallMissed.Length);
			m_CommentaryAudioSource.PlayOneShot(m_BallMissed[_rand]);
		}
	}

	public void PlayLoseAudio()
	{
		// Lose and win lines share the commentary source, so a shot or out line that is still
		// playing suppresses them.
		if(!m_CommentaryAudioSource.isPlaying && m_LoseAudio.Length > 0)
		{
			int _rand = Random.Range(0, m_LoseAudio.Length);
			m_CommentaryAudioSource.PlayOneShot(m_LoseAudio[_rand]);
		}
	}

	public void PlayWinAudio()
	{
		if(!m_CommentaryAudioSource.isPlaying && m_WinAudio.Length > 0)
		{
			int _rand = Random.Range(0, m_WinAudio.Length);
			m_CommentaryAudioSource.PlayOneShot(m_WinAudio[_rand]);
		}
	}

	public void PlayCrowdCheerAudio()
	{
		// Play restarts the source's own clip, so this check keeps a cheer already under way from
		// being cut off and started again.
		if(!m_CrowdCheerAudioSource.isPlaying)
		{
			m_CrowdCheerAudioSource.Play();
		}
	}

	/// <summary>
	/// Serializable so these nested arrays can be filled in the Inspector.
	/// </summary>
	[System.Serializable]
	public struct OutAudio
	{
		public AudioClip[] catchAudio;
		public AudioClip[] bowledAudio;
	}

	/// <summary>
	/// One pool for each ShotType outcome that PlayCommentary handles.
	/// </summary>
	[System.Serializable]
	public struct ShotAudio
	{
		public AudioClip[] straighToTheFielder;
		public AudioClip[] four;
		public AudioClip[] six;
	}

	/// <summary>
	/// Holds one ShotAudio for each of the eight BatsmanShot values other than None, matched field
	/// by field in PlayCommentary's outer switch.
	/// </summary>
	[System.Serializable]
	public struct ShotCommentary
	{
		public ShotAudio lateCut;
		public ShotAudio cut;
		public ShotAudio squareCut;
		public ShotAudio coverDrive;
		public ShotAudio straightDrive;
		public ShotAudio onDrive;
		public ShotAudio pull;
		public ShotAudio hook;
	}

	#endregion
}

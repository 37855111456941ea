/*
 * Tracks which zones and levels are unlocked. It caches them in int arrays, where 1 means unlocked
 * and any other value means locked, and saves every change through EncryptedPlayerPrefs. Zone keys
 * are "zone" plus a zero-based index; level keys are "zone" plus the one-based zone number plus
 * "level" plus a zero-based index. Only the current zone's levels are cached, so after
 * m_currentZone changes, GetAllLevelStatus must rebuild that array. Public methods take one-based
 * numbers and subtract one to index the arrays.
 */
using UnityEngine;

public class LevelController : MonoBehaviour
{
	public int m_numOfZones = 2;
	/// <summary>
	/// Holds the level count for zone i+1 at index i; GetNumOfLevelsForZone and GetAllLevelStatus
	/// index it by zone minus one.
	/// </summary>
	public int[] m_numOfLevelsPerZone = new int[2];

	public int m_currentZone = 1;
	public int m_currentLevelNum = 1;

	/// <summary>
	/// Indexed by zone minus one and sized to m_numOfZones in Start.
	/// </summary>
	int[] m_zonesLocked;
	/// <summary>
	/// Holds the levels of m_currentZone only, rebuilt by GetAllLevelStatus.
	/// </summary>
	int[] m_levelsLocked;

	string m_IAPExt = "wd2_";

	/// <summary>
	/// Example: in a zone with 10 levels, level 9 returns 10, while level 10 loads the zones scene
	/// and returns -1, so callers must treat -1 as having no next level.
	/// </summary>
	public int GetNextLevelNum()
	{
		// get current zone and level
		int maxLevels = GetNumOfLevelsForZone( m_currentZone );

		if ( m_currentLevelNum + 1 <= maxLevels )
		{
			return m_currentLevelNum + 1;
		}

		Application.LoadLevel( "zones" );

		return -1;
	}

	public void UnlockNextLevel()
	{
		int maxLevels = GetNumOfLevelsForZone( m_currentZone );

		if ( m_currentLevelNum + 1 <= maxLevels )
		{
			// unlock next level
			SetLevelStatus( m_currentLevelNum + 1, 1 );
		}
	}

	public void IncLevelNum()
	{
		int maxLevels = GetNumOfLevelsForZone( m_currentZone );

		if ( m_currentLevelNum + 1 <= maxLevels )
		{
			m_currentLevelNum++;
		}
	}

	void Awake()
	{
		
	}

	// Use this for initialization
	void Start()
	{
		// Keeps this object and its cached arrays across scene loads.
		DontDestroyOnLoad(this);

		m_zonesLocked = new int[m_numOfZones];
		
		// unlocked the first zone and first level by default
		SetZoneStatus( 1, 1 );
		// Zone 1 is saved as unlocked before this reload, so the reload reads back 1 instead of
		// replacing it with an older stored value.
		GetAllZoneStatus();

		GetAllLevelStatus();
		
		// Comes after GetAllLevelStatus so the level array exists. It saves level 1 of the current
		// zone as unlocked.
		SetLevelStatus( 1, 1 );
	}
	
	public void GetAllZoneStatus()
	{
		for (int i = 0; i < m_zonesLocked.Length; i++)
		{
			m_zonesLocked[i] = EncryptedPlayerPrefs.GetInt("zone" + i);
		}
	}

	public void GetAllLevelStatus()
	{
		// Reallocates for m_currentZone, so level reads and writes made after a zone change need
		// this call first.
		int numOfLevels = m_numOfLevelsPerZone[m_currentZone - 1];
		m_levelsLocked = new int[numOfLevels];
		
		for (int i = 0; i < m_levelsLocked.Length; i++)
		{
			m_levelsLocked[i] = EncryptedPlayerPrefs.GetInt("zone" + m_currentZone + "level" + i);
		}
	}


	public bool IsZoneUnlocked(int a_zone)
	{
		// Zone numbers above the stored count report locked instead of throwing.
		if (a_zone > m_zonesLocked.Length)
		{
			return false;
		}

		int status = m_zonesLocked[a_zone - 1];
		
		if (status == 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	
	public bool IsLevelUnlocked(int a_level) 
	{
		if (a_level > m_levelsLocked.Length)
		{
			return false;
		}

		int status = m_levelsLocked[a_level - 1];
		
		if (status == 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}


	public void SetZoneStatus(int a_zone, int a_status)
	{
		m_zonesLocked[a_zone - 1] = a_status;
		EncryptedPlayerPrefs.SetInt("zone" + (a_zone - 1), a_status);
	}

	
	public void SetZoneStatus(string a_productID, int a_status)
	{
		// retrieve end portion

		string zonePrefix = m_IAPExt + "zone";

		// Example: "wd2_zone3" has 9 characters and the prefix "wd2_zone" has 8, so one character
		// is taken and zone is 3; "wd2_zone12" would give 12. The prefix itself is not checked.
		int zoneNumLength = a_productID.Length - zonePrefix.Length;
		

		int zone = int.Parse( a_productID.Substring(zonePrefix.Length, zoneNumLength) );

		m_zonesLocked[zone - 1] = a_status;

		EncryptedPlayerPrefs.SetInt("zone" + (zone - 1), a_status);


		// The reloads below depend on this, because GetAllLevelStatus reads the levels of the
		// current zone.
		m_currentZone = zone;
		
		GetAllZoneStatus();

		GetAllLevelStatus();

		// unlock the first level of the zone
		if ( a_status == 1 )
		{
			// Repeats the zone write made above, then unlocks level 1 of the newly current zone.
			SetZoneStatus( m_currentZone, 1 );
			SetLevelStatus( 1, 1 );
		}
	}
	
	public void SetLevelStatus(int a_level, int a_status)
	{
		m_levelsLocked[a_level - 1] = a_status;
		// Example: with current zone 2 and level 1, the key is "zone2level0".
		EncryptedPlayerPrefs.SetInt("zone" + m_currentZone + "level" + (a_level - 1), a_status);
	}

	public void SetLevelStatus(int a_zone, int a_level, int a_status)
	{
		// the cached array holds the current zone's levels only
		if ( a_zone == m_currentZone )
		{
			m_levelsLocked[a_level - 1] = a_status;
		}
		EncryptedPlayerPrefs.SetInt("zone" + a_zone + "level" + (a_level - 1), a_status);
	}
	
	public int GetNumOfLevelsForZone( int a_zone )
	{
		return m_numOfLevelsPerZone[a_zone - 1];
	}
	

}

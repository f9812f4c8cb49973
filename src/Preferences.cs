/*
 * Keeps the sound toggles and a three-entry high-score table in PlayerPrefs and exposes them
 * through a singleton loaded in Awake. LoadConfigs reads the stored values only when CheckConfigs
 * finds every key; otherwise it writes defaults with both toggles on. InsertScore changes only
 * memory; SaveConfigs writes everything.
 */
using UnityEngine;

public class Preferences : MonoBehaviour
{
	private static Preferences instance;
	
	public int lastScore;
	
	public bool musicEnabled;
	public bool fxEnabled;
	
	private const string fxkey="fxenabled";
	private const string musickey="musicenabled";
	private const string scorekey="score_";
	
	public int gamecenterscore;
	/// <summary>
	/// The keys are score_0 to score_2. Growing this array adds a key that older saves lack, which
	/// makes LoadConfigs fall back to defaults and turn both toggles on.
	/// </summary>
	public int[] score = new int[3];
		
	public static Preferences Instance
	{
		get{return instance;}
	}
	
	void Awake ()
	{
		instance = this;
		LoadConfigs();
	}
	
	public void LoadConfigs(){
		if(CheckConfigs()){
			fxEnabled=PlayerPrefs.GetInt(fxkey)==1;
			musicEnabled=PlayerPrefs.GetInt(musickey)==1;
			for(int i=0; i<score.Length; i++){
				score[i]=PlayerPrefs.GetInt(scorekey+i.ToString());
			}
		}else{
			fxEnabled=true;
			PlayerPrefs.SetInt(fxkey,1);
			musicEnabled=true;
			PlayerPrefs.SetInt(musickey,1);
			for(int i=0; i<score.Length; i++){
				// Writes whatever scores are currently in memory.
				PlayerPrefs.SetInt(scorekey+i.ToString(),score[i]);
			}
		}
	}
	
	public bool CheckConfigs(){
		bool check_fx=PlayerPrefs.HasKey(fxkey);
		bool check_music=PlayerPrefs.HasKey(musickey);
		bool check_scores=true;
		for(int i=0; i<score.Length && check_scores; i++){
			if(!PlayerPrefs.HasKey(scorekey+i.ToString())){
				check_scores=false;
			}
		}
		return (check_fx && check_music && check_scores);
	}
	
	public void SaveConfigs(){
		if(fxEnabled){
			PlayerPrefs.SetInt(fxkey,1);
		}else{
			PlayerPrefs.SetInt(fxkey,0);
		}
		
		if(musicEnabled){
			PlayerPrefs.SetInt(musickey,1);
		}else{
			PlayerPrefs.SetInt(musickey,0);
		}
		
		for(int i=0; i<score.Length; i++){
			PlayerPrefs.SetInt(scorekey+i.ToString(),score[i]);
		}
	}
	
	/// <summary>
	/// Kept in descending order; lower entries shift down and the last drops off. Example:
	/// [50,30,10] with 40 gives [50,40,30], and with 30 gives [50,30,30], since only a strictly
	/// lower entry is displaced.
	/// </summary>
	public void InsertScore(int insertion){
		int i=0;
		bool inserted=false;
		for(; !inserted && i<(score.Length); i++){
			if(score[i]<insertion){
				for(int j=score.Length-1; j>i; j--){
					score[j]=score[j-1];
				}
				score[i]=insertion;
				inserted=true;
			}
		}
		lastScore=insertion;
	}
}

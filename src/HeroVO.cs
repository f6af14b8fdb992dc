/*
 * Holds one hero's configured stats and turns them into values for a given level. Most stats are
 * stored as a base value, a per-level factor and a level at which that factor starts. Each Get
 * method adds (level − start level) × factor to the base once the level reaches that start level.
 * GetAttackDamage, GetCriticalAmt and Dodge also roll Unity's random generator, so repeated calls
 * with the same level can return different results. Every field starts at 0, false or null until
 * its property is set, so the Get methods should only be used after the hero has been filled in.
 */
using UnityEngine;

/// <summary>
/// Hero vo.
/// </summary>
public class HeroVO {

		//英雄ID
		private int heroID;
		//英雄类型
		private int heroType;
		//名字
		private string name;
		//图标
		private string image;
		//英雄详细说明
		private string detail;
	
	
	
		//基础生命
		private int lifeBase;
		//生命的算法系数
		//基础值+（level-factorLevel）*因子：基础值：level=1：Factor=0
		private int lifeFactor;
		//生命因子从多少级开始算
		private int lifeFactorLevel;
		
		//基础攻击范围开始
		private int attackRangeMin;
	
		//基础攻击范围结束
		private int attackRangeMax;
	
		//基础攻击因子
		private int attackFactor;
		//基础攻击因子从多少级开始算
		private int attackFactorLevel;
	
		//暴击几率初始
		private float critRate;
		//暴击时候的攻击力增加
		private float critAmt;
		//暴击因子
		private float critFactor;
		//暴击几率暴击时候的攻击力增加因子，基础值：level=1：Factor=0
		private int critFactorLevel;
		//是否全屏暴击
		private bool critAll;
	
		//吸血几率
		private float vampireAmt;
		//吸血因子，基础值：level=1：Factor=0
		private float vampireFactor;
		//吸血因子在多少级开始起作用
		private int vampireFactorLevel;
		//是否全屏吸血
		private bool vampireAll;
	
		//溅射几率
		private float sputteringAmt;
		//溅射几率因子，基础值：level=1：Factor=0
		private float sputteringFactor;
		//溅射几率因子在多少级开始起作用
		private int sputteringFactorLevel;
		//是否全屏溅射
		private bool sputteringAll;
	
		//闪避概率
		private float dodgeRate;
		//闪避几率
		private float dodgeAmt;
		//闪避因子
		private float dodgeFactor;
		//闪避因子从多少级开始算
		private int dodgeFactorLevel;
		//是否闪避护盾
		private bool dodgeAll;
				
		//连续攻击中，连续攻击时候的攻击力倍数
		private int attackSuperimposedAmt;
		//系数
		private int attackSuperimposedFactor;
		//系数从多少级开始显示
		private int attackSuperimposedFactorLevel;
	
		//治疗时候，恢复血量*当前元素后的血量
		private float healAmt;
		//治疗时候，恢复血量的系数,(攻击力*（当前元素-因子开始等级）*因子）
		private float healFactor;
		//治疗时候，恢复血量的系数从多少级开始起作用
		private int healFactorLevel;
		//是否全屏生命激活
		private bool healAll;
		
		//攻击增加，连续攻击时候例如增加3倍，攻击*（当前元素）*因子
		private int attackPlusAmt;
		//攻击增加的因子
		private int attackPlusFactor;
		//攻击增加从多少级开始起作用
		private int attackPlusFactorLevel;
	
	
		//气盾的提升比率
		private float protectionPercent;
		//气盾的提升比率转换系数
		private float protectionFactor;
		//气盾的提升比率转换系数从多少级开始起作用
		private int protectionFactorLevel;
		//是否全屏护盾
		private bool protectionAll;
    
        /// <summary>
        /// Leaves every field at its default value. A Get call made before the properties are
        /// assigned computes with zeros.
        /// </summary>
        public HeroVO() {
	}
	
	public int HeroID {
            get { return heroID; }
		set {heroID = value;}
	}
	
	public int HeroType {
            get { return heroType; }
		set {heroType = value;}
	}
	
	public string Name {
            get { return name; }
		set {name = value;}
	}
	
	public string Image {
            get { return image; }
		set {image = value;}
	}
	
	public string Detail {
            get { return detail; }
		set {detail = value;}
	}
	
	
	public int LifeBase {
            get { return lifeBase; }
		set {lifeBase = value;}
	
	}
	
	/// <summary>
	/// Uses the linear level formula and then scales the result by 1.5, truncating it to int.
	/// Example: base 100, factor 10, start level 1, level 5 gives 100 + 4×10 = 140, then 140 × 1.5
	/// = 210. Below the start level the result is lifeBase × 1.5.
	/// </summary>
	public int GetLifeCount(int level) {
		int life;
		if (level >= lifeFactorLevel) {
			life= lifeBase + (level - lifeFactorLevel) * lifeFactor;
		} else {
			life= lifeBase ;
			}
		life = (int)(life * 1.5f);
		return life;	
	}
	
	/// <summary>
	/// Returns the fixed text "No" for any level.
	/// </summary>
	public string GetSpecialSkillDesc(int level){
		return "No";
	
	}
	
	public string GetHeroTip(int level){
		return "No";
	}
	
	public int LifeFactor {
            get { return lifeFactor; }
		set {lifeFactor = value;}
	}
	
	public int LifeFactorLevel {
            get { return lifeFactorLevel; }
		set {lifeFactorLevel = value;}
	
	}
    
	
	public int AttackRangeMin {
            get { return attackRangeMin; }
		set {attackRangeMin = value;}
	}
	
	/// <summary>
	/// Gives the lowest damage GetAttackDamage can return at this level. The level bonus is added
	/// to the minimum unchanged, so the width of the range stays the same at every level.
	/// </summary>
	public int GetAttackMin(int level) {
		if (level >= attackFactorLevel) {
			return attackRangeMin+ (level - attackFactorLevel) * attackFactor;	
		}
		return attackRangeMin;
	}
	
	/// <summary>
	/// Gives the highest damage GetAttackDamage can return at this level, using the same level
	/// bonus as GetAttackMin.
	/// </summary>
	public int GetAttackMax(int level) {
		if (level >= attackFactorLevel) {
			return attackRangeMax + (level - attackFactorLevel) * attackFactor;	
		}
		return attackRangeMax ;
	}
	
	//外部
	public int GetAttackDamage(int level) {
		// The integer Random.Range excludes its upper bound, so the +1 lets attackRangeMax itself
		// be rolled.
		int mDamage = UnityEngine.Random.Range(attackRangeMin, attackRangeMax+1);
		// Example: min 10, max 20, factor 2, start level 1, level 4 rolls 10–20 and adds 6, giving
		// 16–26. That matches GetAttackMin and GetAttackMax.
		if (level >= attackFactorLevel) {
			mDamage= mDamage + (level - attackFactorLevel) * attackFactor;	
		}
		return mDamage;		
			
	}
	
	public int AttackRangeMax {
            get { return attackRangeMax; }
		set {attackRangeMax = value;}
	}
	
	
	public int AttackFactor {
            get { return attackFactor; }
		set {attackFactor = value;}
	
	}
	
    
	public int AttackFactorLevel {
            get { return attackFactorLevel; }
		set {attackFactorLevel = value;}
	
	}
    
	public float CritRate {
		get { return critRate; }
		set { critRate = value; }
	}
	/// <summary>
	/// Returns a damage multiplier: critAmt on a critical hit, otherwise 1.0. A zero or negative
	/// base critRate, or a critAmt below 1, short-circuits to 1.0 before any roll. Because that
	/// test uses the base rate, level growth cannot make a hero with critRate 0 crit.
	/// </summary>
	public float GetCriticalAmt(int level){
		if(critRate <= 0.0f){
			return 1.0f;
		}
	
		if(critAmt < 1.0f){
			return 1.0f;
		}
	
	
		// The roll is 0–999 and uses <=. For example, a rate of 0.25 succeeds on 251 of the 1000
		// values, and roll 0 succeeds for any positive rate.
		if(UnityEngine.Random.Range(0, 1000) <= GetCriticalRate(level)*1000){
			return critAmt;		
		}
		return 1.0f;
	}
	/// <summary>
	/// Growth starts only above critFactorLevel, but at that level the offset would be zero anyway,
	/// so this matches the &gt;= form used elsewhere. Example: rate 0.05, factor 0.01, start level
	/// 1, level 6 gives 0.10. The result is not capped at 1.
	/// </summary>
	public float GetCriticalRate(int level){
		if(level <= critFactorLevel){
		   	return critRate;
		} else {
		return critRate + (level - critFactorLevel) * critFactor;
		}
		
	}
	
	public float CritAmt {
            get { return critAmt; }
		set {critAmt = value;}	
	
	}
	
	public float CritFactor {
            get { return critFactor; }
		set {critFactor = value;}
	
	}
	public int CritFactorLevel {
            get { return critFactorLevel; }
		set {critFactorLevel = value;}
	
	}
	
	public bool CritAll {
            get { return critAll; }
		set {critAll = value;}
	
	}
	
	
	/// <summary>
	/// 吸血
	/// </summary>
	/// <value>The vampire amt.</value>
	
	public float VampireAmt {
            get { return vampireAmt; }
		set {vampireAmt = value;}
	
	}
	/// <summary>
	/// Uses the same linear pattern as GetCriticalRate, scaling vampireAmt by vampireFactor above
	/// vampireFactorLevel.
	/// </summary>
	public float GetVampireAmt(int level){
		if(level <= vampireFactorLevel){
		   	return vampireAmt;
		} else {
		return vampireAmt + (level - vampireFactorLevel) * vampireFactor;
		}
		
	}
	
	public float VampireFactor {
            get { return vampireFactor; }
		set {vampireFactor = value;}
	
	}
	public int VampireFactorLevel {
            get { return vampireFactorLevel; }
		set {vampireFactorLevel = value;}
	
	}
	
	public bool VampireAll {
            get { return vampireAll; }
		set {vampireAll = value;}
	
	}
	
	/// <summary>
	/// 溅射
	/// </summary>
	/// <value>The sputtering amt.</value>
	
	public float SputteringAmt {
            get { return sputteringAmt; }
            
            set {sputteringAmt = value;}
	}
    
	/// <summary>
	/// The 0–1 checks look only at the stored base amount, before level scaling. A base of 0 or
	/// less returns 0 and a base of 1 or more returns 1. A base in between is scaled without a
	/// further limit: base 0.5, factor 0.1 and 8 levels past the start give 1.3.
	/// </summary>
	public float GetSputteringAmt(int level){
		//在0-1之内
		if (SputteringAmt <= 0.0f) {
			return 0.0f;
		}
		
		if (SputteringAmt >= 1.0f) {
			return 1.0f;
		}
		
		
		if (level >= sputteringFactorLevel) {
			return sputteringAmt + (level - sputteringFactorLevel) * sputteringFactor;
		}
		
		return sputteringAmt;
		
	}
	
	public float SputteringFactor {
            get { return sputteringFactor; }
		set {sputteringFactor = value;}
	
	}
	
	public int SputteringFactorLevel {
            get { return sputteringFactorLevel; }
		set {sputteringFactorLevel = value;}
	
	}
	
	public bool SputteringAll {
            get { return sputteringAll; }
		set {sputteringAll = value;}
	
	}
	
	public float DodgeRate { 
		get { return dodgeRate; }
		set { dodgeRate = value; } 
	}
    
	public float DodgeAmt {
            get { return dodgeAmt; }
		set {	 dodgeAmt = value;}
	}
    
	/// <summary>
	/// Rolls 0–999 against the level-scaled dodge rate using a strict &lt;. A rate of 0 never
	/// dodges and 0.3 dodges on 300 of 1000 values.
	/// </summary>
	public bool Dodge(int level){
		float amt = GetDodgeAmt(level);
		
		
		if(UnityEngine.Random.Range(0, 1000) < amt*1000){
			return true;	
		}
		return false;
	}
	
	/// <summary>
	/// Scales dodgeRate, not dodgeAmt; DodgeAmt is not read by this method or by Dodge.
	/// </summary>
	public float GetDodgeAmt(int level){
		if(level <= dodgeFactorLevel){
		   	return dodgeRate;
		} else {
		return dodgeRate + (level - dodgeFactorLevel) * dodgeFactor;
		}
		
	}
	
	public float DodgeFactor {
            get { return dodgeFactor; }
		set {dodgeFactor = value;}
	
	}
		
	public int DodgeFactorLevel {
            get { return dodgeFactorLevel; }
		set {dodgeFactorLevel = value;}
	
	}
    
	
	public bool DodgeAll {
            get { return dodgeAll; }
		set {dodgeAll = value;}
	
	}
	
	public int AttackSuperimposedAmt {
            get { return attackSuperimposedAmt; }
		set {attackSuperimposedAmt = value;}
	}
	
	//1,2,3,4,5根
	public int GetAttackSuperimposedAmt(int level){
		if(level >= attackSuperimposedFactorLevel){
			return attackSuperimposedAmt + (level - attackSuperimposedFactorLevel) * attackSuperimposedFactor;
		}		
		return attackSuperimposedAmt;					
	}
	
	public int AttackSuperimposedFactor {
            get { return attackSuperimposedFactor; }
		set {attackSuperimposedFactor = value;}
	
	}
		
	public int AttackSuperimposedFactorLevel {
            get { return attackSuperimposedFactorLevel; }
		set {attackSuperimposedFactorLevel = value;}
	
	}
	
	public float HealAmt {
            get { return healAmt; }
		set { healAmt = value;}
    
	}
    
	//生命治疗回复的血量
	public int GetHealAmt(int level){
		if(level >= healFactorLevel){
			return (int) (HealAmt + (level - healFactorLevel) * healFactor);
		}				
		return (int) (HealAmt);
		
	}
	public float HealFactor {
            get { return healFactor; }
		set { healFactor = value;}
	}
	
	
	public int HealFactorLevel {
            get { return healFactorLevel; }
		set { healFactorLevel = value;}
	
	}
	
	
	public bool HealAll {
            get { return healAll; }
		set { healAll = value;}
	
	}
    
	//获得的提升攻击力
	public int AttackPlusAmt {
            get { return attackPlusAmt; }
		set { attackPlusAmt = value;}
	
	}
	
	//获得的提升攻击力
	public int GetAttackPlusAmt(int level){
		if(level >= attackPlusFactorLevel){
			return attackPlusAmt + (level - attackPlusFactorLevel) * attackPlusFactor;
		}		
		return attackPlusAmt;
	}
	
	public int AttackPlusFactor {
            get { return attackPlusFactor; }
		set { attackPlusFactor = value;}
	
	}
	
	public int AttackPlusFactorLevel {
            get { return attackPlusFactorLevel; }
		set { attackPlusFactorLevel = value;}
	
	}
	
	
	
	public float ProtectionPercent {
		get { return protectionPercent; }
		set { protectionPercent = value;}
	
	}
		
	public float ProtectionFactor {
		get { return protectionFactor; }
		set { protectionFactor = value;}
	
	}
	
	public int ProtectionFactorLevel {
		get { return protectionFactorLevel; }
		set { protectionFactorLevel = value;}
	
	}
	
	//获得的提升攻击比率
	public float GetProtectionAmt(int level){
		if(level >= protectionFactorLevel){
			return protectionPercent + (level - protectionFactorLevel) * ProtectionFactor;
		}		
		return protectionPercent;
	}
	
	
	
	public bool ProtectionAll {
            get { return protectionAll; }
		set { protectionAll = value;}
	
	}
	
	
	
}

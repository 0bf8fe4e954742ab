/*
 * Scores a run: GameScore records each earned ScoreBonus with its game time and keeps a running
 * realTimeScore. ScoreCalculator holds the inspector-tuned values, reached through Shared, which
 * builds the enemy and costume lookups and assigns bonus types on first use. At the end,
 * GetFinalScore sums the costume and boost modifiers. FinalScoreTally then groups bonuses by type,
 * applies the coin, costume and total-score fractions, and converts the final score to coins.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ScoreBonus {
    public static string BonusTypeCheckpoint = "checkpoint";
    public static string BonusTypeCoinCollect = "coinCollect";
    public static string BonusTypeCoinBoxCollect = "coinBoxCollect";
    public static string BonusTypeGemCollect = "GemCollect";
    public static string BonusTypeEnemyKill = "enemyKill";
    public static string BonusTypeDeforestation = "deforestation";
    public static string BonusTypeMissionComplete = "missionComplete";
    public static string BonusTypeSpecial = "special";

    public int amount;

    [HideInInspector]
    public bool earnedAtGameOver;

    /// <summary>
    /// FinalScoreTally matches these strings by value; a type it does not list adds nothing to the
    /// final score.
    /// </summary>
    [HideInInspector]
    public string type;

    private float multiplier;

    /// <summary>
    /// The multiplier is added on top: amount 100 at 0.5 gives 150, and 0 gives an equal copy. A
    /// new object is returned, so the shared enemy bonus keeps its amount. RoundToInt sends .5 to
    /// the even number, so 5 at 0.5 gives 8 and 3 at 0.5 gives 4.
    /// </summary>
    public ScoreBonus WithMultiplier(float multiplier) {
        return new ScoreBonus {
            amount = Mathf.RoundToInt(amount + (multiplier * amount)),
            multiplier = multiplier,
            type = type,
            earnedAtGameOver = earnedAtGameOver,
        };
    }
}

[System.Serializable]
public class FinalScoreModifier {
    public float enemy;
    public float deforestation;
    public float checkpoint;
    public float coin;
    public float totalScore;

    /// <summary>
    /// Fractions add rather than compound: two modifiers with coin 0.5 give 1.0, doubling the coin
    /// score rather than multiplying it by 2.25. An empty list gives all zeros, and a null entry
    /// throws.
    /// </summary>
    public static FinalScoreModifier Combined(List<FinalScoreModifier> modifiers) {
        FinalScoreModifier final = new FinalScoreModifier();

        foreach(FinalScoreModifier modifier in modifiers) {
            final.enemy += modifier.enemy;
            final.deforestation += modifier.deforestation;
            final.checkpoint += modifier.checkpoint;
            final.coin += modifier.coin;
            final.totalScore += modifier.totalScore;
        }

        return final;
    }
}

[System.Serializable]
public class ScoreCalculator {
    public float comboKillInterval;
    public int minKillsPerCombo;
    public float comboMultiplierMin;
    public float comboMultiplierMax;
    public float comboMultiplierStep;
    public float comboMaxDistance;
    /// <summary>
    /// Read as coins per point: 0.1 makes one coin worth 10 points. It must be nonzero, since
    /// LoadBonuses divides by it.
    /// </summary>
    public float coinsPerPoint;

    public ScoreBonus enemyFishBonus;
    public ScoreBonus enemyOwlBonus;
    public ScoreBonus enemySquirrelBonus;
    public ScoreBonus enemyDeerBonus;
    public ScoreBonus enemyMooseBonus;
    public ScoreBonus enemyBunnyBonus;
    public ScoreBonus enemyTreeBonus;
    public ScoreBonus enemyRockBonus;
    public ScoreBonus enemyLumberJackBonus;
    public ScoreBonus enemyBoyScoutBonus;
    public ScoreBonus enemyHikerBonus;
    public ScoreBonus enemyScoutMasterBonus;
    public ScoreBonus enemyScoutBonus;
    public ScoreBonus enemyHumanToxicSuitBonus;
    public ScoreBonus enemyBarrelBonus;

    [HideInInspector]
    public ScoreBonus coinBonus;

    [HideInInspector]
    public ScoreBonus coinBoxBonus;

    public ScoreBonus gemBonus;
    public ScoreBonus checkpointBonus;

    public FinalScoreModifier defaultCostumeModifier;
    public FinalScoreModifier pirateCostumeModifier;
    public FinalScoreModifier cyborgCostumeModifier;
    public FinalScoreModifier frankensteinCostumeModifier;
    public FinalScoreModifier nudeCostumeModifier;
    public FinalScoreModifier sadClownCostumeModifier;
    public FinalScoreModifier stegoSawRusCostumeModifier;

    public FinalScoreModifier coinBoostModifier;
    public FinalScoreModifier scoreBoostModifier;

    private bool hasLoaded;

    private Dictionary<EnemyTypeValue, ScoreBonus> enemyBonuses;
    private Dictionary<string, FinalScoreModifier> costumeModifiers;

    /// <summary>
    /// Every caller shares the scoreVariables object on GameVariables; hasLoaded makes LoadBonuses
    /// run only once per object.
    /// </summary>
    public static ScoreCalculator Shared() {
        ScoreCalculator calculator = Singleton<GameVariables>.Instance.scoreVariables;

        if (!calculator.hasLoaded) {
            calculator.LoadBonuses();
        }

        return calculator;
    }

    public ScoreBonus BonusForEnemy(EnemyTypeValue enemy) {
        // Throws KeyNotFoundException for an enemy type missing from LoadBonuses; both hiker types
        // share one bonus object.
        return enemyBonuses[enemy];
    }

    public FinalScoreModifier ModifierForCostume(string costumeID) {
        return costumeModifiers[costumeID];
    }

    public ScoreBonus RandomCoinBoxBonus() {
        ScoreBonus randomBox = new ScoreBonus();
        randomBox.type = ScoreBonus.BonusTypeCoinBoxCollect;
        // The upper bound is exclusive, so a box is worth 1 to 9 coins: 10 to 90 points when a
        // coin is worth 10.
        int randomMultiplier = Random.Range(1, 10);
        randomBox.amount = coinBonus.amount * randomMultiplier;
        return randomBox;
    }

    /// <summary>
    /// 30 points at 0.1 coins per point gives 3 coins.
    /// </summary>
    public int CoinValue(ScoreBonus bonus) {
        return (int)Mathf.Round(bonus.amount * coinsPerPoint);
    }

    private void LoadBonuses() {
        hasLoaded = true;

        enemyBonuses = new Dictionary<EnemyTypeValue, ScoreBonus> {
            {EnemyTypeValue.Owl, enemyOwlBonus},
            {EnemyTypeValue.Squirrel, enemySquirrelBonus},
            {EnemyTypeValue.Deer, enemyDeerBonus},
            {EnemyTypeValue.Moose, enemyMooseBonus},
            {EnemyTypeValue.Bunny, enemyBunnyBonus},
            {EnemyTypeValue.Tree, enemyTreeBonus},
            {EnemyTypeValue.Fish, enemyFishBonus},
            {EnemyTypeValue.RockBarrier, enemyRockBonus},
            {EnemyTypeValue.HumanHikerFemale, enemyHikerBonus},
            {EnemyTypeValue.HumanHikerMale, enemyHikerBonus},
            {EnemyTypeValue.HumanLumberJack, enemyLumberJackBonus},
            {EnemyTypeValue.HumanScout, enemyScoutBonus},
            {EnemyTypeValue.HumanToxicSuit, enemyHumanToxicSuitBonus},
            {EnemyTypeValue.HumanScoutmaster, enemyScoutMasterBonus},
            {EnemyTypeValue.ExplosiveBarrel, enemyBarrelBonus}
        };

        // Types are written into the inspector objects themselves, so every later use of them
        // carries the type.
        foreach(ScoreBonus bonus in enemyBonuses.Values) {
            bonus.type = ScoreBonus.BonusTypeEnemyKill;
        }
        // Must follow the loop, which has just marked the tree bonus as an enemy kill; in the
        // other order, trees would score as kills.
        enemyTreeBonus.type = ScoreBonus.BonusTypeDeforestation;

        coinBonus = new ScoreBonus();
        // Replaces any stored coin bonus: 0.1 coins per point gives 10 points per coin.
        coinBonus.amount = (int)Mathf.Round(1/coinsPerPoint);
        coinBonus.type = ScoreBonus.BonusTypeCoinCollect;

        gemBonus.type = ScoreBonus.BonusTypeGemCollect;
        checkpointBonus.type = ScoreBonus.BonusTypeCheckpoint;

        // ModifierForCostume throws KeyNotFoundException for a costume identifier not listed here.
        costumeModifiers = new Dictionary<string, FinalScoreModifier> {
            {CharacterCostume.Default.identifier, defaultCostumeModifier},
            {CharacterCostume.Pirate.identifier, pirateCostumeModifier},
            {CharacterCostume.Cyborg.identifier, cyborgCostumeModifier},
            {CharacterCostume.Frankenstein.identifier, frankensteinCostumeModifier},
            {CharacterCostume.Nude.identifier, nudeCostumeModifier},
            {CharacterCostume.SadClown.identifier, sadClownCostumeModifier},
            {CharacterCostume.StegoSawRus.identifier, stegoSawRusCostumeModifier}
        };
    }
}

public class FinalScoreTally {
    public int enemyCount;
    public int enemyScore;

    public int coinCount;
    public int coinScore;

    public int gemCount;
    public int gemScore;

    public int deforestationCount;
    public int deforestationScore;

    public int missionCompleteCount;
    public int missionCompleteScore;

    public int specialBonusCount;
    public int specialBonusScore;

    public int checkpointCount;
    public int checkpointScore;

    public int costumeBonus;

    public int finalScore;
    public int totalCoinsEarned;

    private FinalScoreModifier modifier;

    public static FinalScoreTally FinalScore(List<EarnedBonus> bonuses, FinalScoreModifier modifier) {
        FinalScoreTally tally = new FinalScoreTally();

        foreach(EarnedBonus b in bonuses) {
            ScoreBonus bonus = b.bonus;

            if (bonus.type == ScoreBonus.BonusTypeEnemyKill) {
                tally.enemyCount++;
                tally.enemyScore += bonus.amount;
            } else if (bonus.type == ScoreBonus.BonusTypeDeforestation) {
                tally.deforestationCount++;
                tally.deforestationScore += bonus.amount;
            } else if (bonus.type == ScoreBonus.BonusTypeCheckpoint) {
                tally.checkpointCount++;
                tally.checkpointScore += bonus.amount;
            } else if (bonus.type == ScoreBonus.BonusTypeMissionComplete) {
                tally.missionCompleteCount++;
                tally.missionCompleteScore += bonus.amount;
            } else if (bonus.type == ScoreBonus.BonusTypeCoinCollect) {
                tally.coinCount++;
                tally.coinScore += bonus.amount;
            } else if (bonus.type == ScoreBonus.BonusTypeCoinBoxCollect) {
                // A coin box counts by its coin value, not as one: a 50-point box at 0.1 adds 5
                // coins.
                tally.coinCount += ScoreCalculator.Shared().CoinValue(bonus);
                tally.coinScore += bonus.amount;
            } else if (bonus.type == ScoreBonus.BonusTypeGemCollect) {
                tally.gemCount++;
                tally.gemScore += bonus.amount;
            } else if (bonus.type == ScoreBonus.BonusTypeSpecial) {
                tally.specialBonusCount++;
                tally.specialBonusScore += bonus.amount;
            }
        }

        tally.modifier = modifier;

        // The coin fraction applies to the coin score only: 200 at 0.5 becomes 300.
        tally.coinScore += (int)Mathf.Round(tally.modifier.coin * tally.coinScore);

        // The costume bonus is a fraction of the enemy, checkpoint and deforestation scores only:
        // enemy 1000 at 0.1, with the rest at 0, gives 100.
        tally.costumeBonus = (int)Mathf.Round(
            tally.enemyScore * modifier.enemy +
            tally.checkpointScore * modifier.checkpoint +
            tally.deforestationScore * modifier.deforestation);

        tally.finalScore = tally.gemScore + tally.coinScore + tally.enemyScore + tally.deforestationScore + tally.checkpointScore + tally.missionCompleteScore + tally.costumeBonus + tally.specialBonusScore;

        // The total-score fraction is applied last, to everything including the costume bonus:
        // 1500 at 0.3 becomes 1950.
        tally.finalScore += (int)Mathf.Round(tally.modifier.totalScore * tally.finalScore);

        // Coins paid out come from the final score, not from coinCount: 1950 at 0.1 gives 195.
        tally.totalCoinsEarned = (int)Mathf.Round(tally.finalScore*ScoreCalculator.Shared().coinsPerPoint);

        return tally;
    }
}

public class GameScore {

    public FinalScoreModifier costumeModifier;
    public bool scoreBoost;
    public bool coinBoost;

    public int realTimeScore;
    public List<EarnedBonus> bonuses = new List<EarnedBonus>();

    /// <summary>
    /// costumeModifier always goes in first, so it must be set before GetFinalScore; each active
    /// boost adds its own fractions.
    /// </summary>
    public FinalScoreModifier CombinedModifier() {
        List<FinalScoreModifier> modifiers = new List<FinalScoreModifier>();
        modifiers.Add(costumeModifier);
        if (coinBoost) {
            modifiers.Add(ScoreCalculator.Shared().coinBoostModifier);
        }
        if (scoreBoost) {
            modifiers.Add(ScoreCalculator.Shared().scoreBoostModifier);
        }

        return FinalScoreModifier.Combined(modifiers);
    }

    public FinalScoreTally GetFinalScore() {
        return FinalScoreTally.FinalScore(bonuses, CombinedModifier());
    }

    public EarnedBonus AddCheckPointBonus() {
        return AddBonus(ScoreCalculator.Shared().checkpointBonus);
    }

    /// <summary>
    /// Below minKillsPerCombo there is no extra; from there, the multiplier starts at
    /// comboMultiplierMin and grows by comboMultiplierStep per kill, capped at comboMultiplierMax.
    /// With minimum 3, min 0.5, step 0.25 and max 1.5: 2 kills give 0, 3 give 0.5 and 5 give 1.0,
    /// while 9 would give 2.0 but are capped at 1.5.
    /// </summary>
    public EarnedBonus AddEnemyKilledBonus(EnemyTypeValue enemyType, int comboCount) {
        float multiplier = 0.0f;
        if (comboCount >= ScoreCalculator.Shared().minKillsPerCombo) {
            multiplier = ScoreCalculator.Shared().comboMultiplierMin + ((comboCount-ScoreCalculator.Shared().minKillsPerCombo)*ScoreCalculator.Shared().comboMultiplierStep);
            if (multiplier > ScoreCalculator.Shared().comboMultiplierMax) {
                multiplier = ScoreCalculator.Shared().comboMultiplierMax;
            }
        }

        ScoreBonus bonus = ScoreCalculator.Shared().BonusForEnemy(enemyType).WithMultiplier(multiplier);

        return AddBonus(bonus);
    }

    public EarnedBonus AddCoinBonus() {
        return AddBonus(ScoreCalculator.Shared().coinBonus);
    }

    public EarnedBonus AddCoinBoxBonus() {
        return AddBonus(ScoreCalculator.Shared().RandomCoinBoxBonus());
    }

    public EarnedBonus AddGemBonus() {
        return AddBonus(ScoreCalculator.Shared().gemBonus);
    }

    /// <summary>
    /// AddEnemyKilledBonus and AddCoinBoxBonus pass fresh objects, but AddCoinBonus, AddGemBonus
    /// and AddCheckPointBonus pass the shared ScoreBonus objects, so changing one later changes
    /// every entry recorded with it. gameTime is the scaled Time.time when the bonus was added.
    /// </summary>
    public EarnedBonus AddBonus(ScoreBonus bonus) {
        EarnedBonus earned = new EarnedBonus();
        earned.bonus = bonus;
        earned.gameTime = Time.time;

        if(!bonus.earnedAtGameOver) {
            realTimeScore += bonus.amount;
        }

        bonuses.Add(earned);

        return earned;
    }
}

public class EarnedBonus {
    public ScoreBonus bonus;
    public float gameTime;
}

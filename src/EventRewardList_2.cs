/// <summary>
/// Holds fixed tables of rank and user id pairs as public static fields, with no methods, so
/// callers read them by index or by scanning. Six team arrays each number their entries from 1
/// upward. Team_Personal_Ranking_Array gathers those same six arrays by position 0 to 5.
/// Total_Personal_Ranking has 261 entries, equal to the six team arrays' counts added together (56
/// + 64 + 16 + 48 + 33 + 44). DebugRanking reuses pairs from Total_Personal_Ranking in an order
/// that does not follow rank, and every table is built once, in declaration order, when the class
/// is first used.
/// </summary>
public static class EventRewardList_2
{

    /// <summary>
    /// A value type pairing a rank with a user id, stored by value inside the arrays below. Reading
    /// an element into a local copies it, so changing the local leaves the array untouched.
    /// Assigning through the array element, as in Team_Personal_Ranking_0[0].ranking = 2, changes
    /// the shared table that every reader sees. A default instance, such as each slot of a fresh
    /// new tag_RankingData[n], has ranking 0 and a null user_id.
    /// </summary>
    public struct tag_RankingData
    {
        /// <summary>
        /// Rank of the entry within its own table, starting at 1 in every shown table. In the six
        /// team tables and in Total_Personal_Ranking, the entry at index i has ranking i + 1, so
        /// Team_Personal_Ranking_2[15].ranking is 16; this does not hold for DebugRanking. One user
        /// can carry different ranks in different tables: the first entry of
        /// Team_Personal_Ranking_4 has rank 1 there but rank 4 in Total_Personal_Ranking. A value
        /// of 0 only appears on a default instance.
        /// </summary>
        public int       ranking;
        /// <summary>
        /// Identifier string used to match a user. Comparing with == or string.Equals is ordinal
        /// and case-sensitive, so ids that differ only in letter case count as different. One id
        /// can occur in several tables, so a search that stops at the first hit finds only one
        /// table's entry. For example, the id at index 0 of Team_Personal_Ranking_0 also sits at
        /// index 4 of Total_Personal_Ranking and at index 0 of DebugRanking, with ranking 5 in both
        /// of those.
        /// </summary>
        public string   user_id;
    };

    /// <summary>
    /// 주유의 시련[레이턴시 보상]
    /// </summary>
    public static tag_RankingData[] Team_Personal_Ranking_0 = new tag_RankingData[]
    {
        new tag_RankingData(){ ranking =1, user_id="vy2c7BLXvGajjyYSxvRW"},
        new tag_RankingData(){ ranking =2, user_id="ZAr7C5fZBUhfBmPFDCmM"},
        new tag_RankingData(){ ranking =3, user_id="yQBHv3Pc4g4wBiRpSsUd"},
        new tag_RankingData(){ ranking =4, user_id="E7CjtE3zTGX9T2JsiVCY"},
        new tag_RankingData(){ ranking =5, user_id="4Dn2fuxCPhNtsqWgzbuK"},
        new tag_RankingData(){ ranking =6, user_id="UASqtnBMFfwm3kRV46z4"},
        new tag_RankingData(){ ranking =7, user_id="sXZS9XFJqXrjMqbyNGJj"},
        new tag_RankingData(){ ranking =8, user_id="UFa98qFSymbcrECdxSgC"},
        new tag_RankingData(){ ranking =9, user_id="N3M1Kf38a5QCtKW65qC6"},
        new tag_RankingData(){ ranking =10, user_id="7Pm7jBaGmXRhtEKA6MXE"},
        new tag_RankingData(){ ranking =11, user_id="bKxdrfriJZchLFh3Vf2Q"},
        new tag_RankingData(){ ranking =12, user_id="9QFVjzBegr4nSBsTGyN9"},
        new tag_RankingData(){ ranking =13, user_id="zsEcVcAUz7Q1sUqcMBNW"},
        new tag_RankingData(){ ranking =14, user_id="D6AUbWqN1cR32rs3MMfz"},
        new tag_RankingData(){ ranking =15, user_id="GStEdx9kMSmcUPfViJKk"},
        new tag_RankingData(){ ranking =16, user_id="St6gbnywMsDhdyz22Que"},
        new tag_RankingData(){ ranking =17, user_id="J8uBUFz99ivz8agK6uJP"},
        new tag_RankingData(){ ranking =18, user_id="Md9zLJwmectg7pZBx9TX"},
        new tag_RankingData(){ ranking =19, user_id="81TH6TaH9v8XWijM9nys"},
        new tag_RankingData(){ ranking =20, user_id="EfvMSWEPSzEbtaUNzXNE" },
        new tag_RankingData(){ ranking =21, user_id="UT88PrZ56cEfpwyRYyY5" },
        new tag_RankingData(){ ranking =22, user_id="UprVT1vwknCnFDRF8fCh" },
        new tag_RankingData(){ ranking =23, user_id="CPmmufqx1zzhL5xckidj" },
        new tag_RankingData(){ ranking =24, user_id="8mPjiqpGYYvfJQcftCBq" },
        new tag_RankingData(){ ranking =25, user_id="A17ekd7SvaRmFsmxH3ZB" },
        new tag_RankingData(){ ranking =26, user_id="uxGfPmA2WN5Hm2NKVqaB" },
        new tag_RankingData(){ ranking =27, user_id="LeCdc23CBVb5cgtczasq" },
        new tag_RankingData(){ ranking =28, user_id="6nuyEXCGt7GcTcrVQZNZ" },
        new tag_RankingData(){ ranking =29, user_id="qw8LYFYhfqGX6b952HET" },
        new tag_RankingData(){ ranking =30, user_id="uz8YvWSqKSMxeHWHXWNE" },
        new tag_RankingData(){ ranking =31, user_id="MdFQPZNFFYJDcaeG2SXf" },
        new tag_RankingData(){ ranking =32, user_id="7uiHDd59RbkP4N1wB7fd" },
        new tag_RankingData(){ ranking =33, user_id="7rrU41TQfCPD5vssHCrY" },
        new tag_RankingData(){ ranking =34, user_id="hX49Vs9ywF7evqQVuwUr" },
        new tag_RankingData(){ ranking =35, user_id="v1jCQPEsVg5kzReMDEAd" },
        new tag_RankingData(){ ranking =36, user_id="6Tqg8ue2jRsGQS1wDxVQ" },
        new tag_RankingData(){ ranking =37, user_id="peAf9vAYeGcEWPUNhChk" },
        new tag_RankingData(){ ranking =38, user_id="Hq8x9RtkUy1hFMsAMfFH" },
        new tag_RankingData(){ ranking =39, user_id="HeNh4damDsXLJuxyx7fi" },
        new tag_RankingData(){ ranking =40, user_id="iwbFWKE4HdRvAJYGGNSZ" },
        new tag_RankingData(){ ranking =41, user_id="YGGG4sphutkFH7dKxDiK" },
        new tag_RankingData(){ ranking =42, user_id="zjwWHUCUFwn5aKcRbDSd" },
        new tag_RankingData(){ ranking =43, user_id="8aPu3YJ91vPwKsWkPjR1" },
        new tag_RankingData(){ ranking =44, user_id="2UFrYGfqS6jYzUWs123Y" },
        new tag_RankingData(){ ranking =45, user_id="ES4B2UM4ZEppscytuH6f" },
        new tag_RankingData(){ ranking =46, user_id="x4Ve5e6D2KzThCJuMyij" },
        new tag_RankingData(){ ranking =47, user_id="fZNQh6JUBM7vuRwbGGXv" },
        new tag_RankingData(){ ranking =48, user_id="iNxAA8jCyD5fRrPct22P" },
        new tag_RankingData(){ ranking =49, user_id="wqnnGNrWupk7tiWuVssf" },
        new tag_RankingData(){ ranking =50, user_id="UEmfkTmivExZizhSA7TX" },
        new tag_RankingData(){ ranking =51, user_id="ZUxdEe2FC9LrXt2HPwa2" },
        new tag_RankingData(){ ranking =52, user_id="A7md8JnFzysVU2kvdx86" },
        new tag_RankingData(){ ranking =53, user_id="RKGXAtDdYukh7nFtAwSh" },
        new tag_RankingData(){ ranking =54, user_id="Xn4Z6eauXfin5PW2dV2Q" },
        new tag_RankingData(){ ranking =55, user_id="AandGVATAxq1Wu8w2xFv" },
        new tag_RankingData(){ ranking =56, user_id="3CiUaG4eKd85sujzzvQu" },
    };

    /// <summary>
    /// 주유의 쌍권총[전서버 미완성]
    /// </summary>
    public static tag_RankingData[] Team_Personal_Ranking_1 = new tag_RankingData[]
    {
        new tag_RankingData(){ ranking =1, user_id="wpzv357FzDJbT5CkBEn4"},
        new tag_RankingData(){ ranking =2, user_id="CCZduXEkiDHwaF6T8B6r"},
        new tag_RankingData(){ ranking =3, user_id="Gh2bct57sJDwuzb23Ucv"},
        new tag_RankingData(){ ranking =4, user_id="7BUCE4vW4D7pyKspETBx"},
        new tag_RankingData(){ ranking =5, user_id="bCRGijYXVFta5gbUrz9q"},
        new tag_RankingData(){ ranking =6, user_id="8Ma4uAv5g399VcS89q31"},
        new tag_RankingData(){ ranking =7, user_id="YRTCkLjRDQvJTdPJJeS3"},
        new tag_RankingData(){ ranking =8, user_id="XwDqi9JQKAVLDcZbq3ZM"},
        new tag_RankingData(){ ranking =9, user_id="JdLJg693tmktWyrhcKZS"},
        new tag_RankingData(){ ranking =10, user_id="hJcqkygf9TMFtzRiHxWz"},
        new tag_RankingData(){ ranking =11, user_id="eDcb1b2wQuzV3Z5qEXX6"},
        new tag_RankingData(){ ranking =12, user_id="t7ahrkiRuWK24cqXVfJ2"},
        new tag_RankingData(){ ranking =13, user_id="NDeFbRTiZZjYaEke73L3"},
        new tag_RankingData(){ ranking =14, user_id="7h1YbcwTgGbp1m53RWQL"},
        new tag_RankingData(){ ranking =15, user_id="jqG7x1fdi5Gs7zgwdPnz"},
        new tag_RankingData(){ ranking =16, user_id="XLr7i1TML7M9haRQZSYj"},
        new tag_RankingData(){ ranking =17, user_id="gCzkPKFCfDB6Fjq2L7Ac"},
        new tag_RankingData(){ ranking =18, user_id="UFAdzQL2z85YBJkEs1gW"},
        new tag_RankingData(){ ranking =19, user_id="KUhUFg3TJdhZQVf1tsmk"},
        new tag_RankingData(){ ranking =20, user_id="A6gr2Knt2RX5ZaQKjKsx"},
        new tag_RankingData(){ ranking =21, user_id="LR17ZgkL7ejbmKFk49rA"},
        new tag_RankingData(){ ranking =22, user_id="qWainEcCN2K2F6JbNqL7"},
        new tag_RankingData(){ ranking =23, user_id="SJgWFvkUpy4RcVsXeWYJ"},
        new tag_RankingData(){ ranking =24, user_id="2gkLQCQbM2Pz5sHn8Rgx"},
        new tag_RankingData(){ ranking =25, user_id="AagvHB594AW74jtA9kGK"},
        new tag_RankingData(){ ranking =26, user_id="CkLsmQ1nTPVumNWBxJxA"},
        new tag_RankingData(){ ranking =27, user_id="98JM34TE4XqVV56aqkKt"},
        new tag_RankingData(){ ranking =28, user_id="94RBdwyTCv9KFmZXEBmg"},
        new tag_RankingData(){ ranking =29, user_id="tHbhF7Wb9qwk7asfBLQz"},
        new tag_RankingData(){ ranking =30, user_id="eRt66rW6NphiHwiHbU6g"},
        new tag_RankingData(){ ranking =31, user_id="QByC88jQk9NKhqKHM948"},
        new tag_RankingData(){ ranking =32, user_id="paJ5UwXTSsKN1saMGrHW"},
        new tag_RankingData(){ ranking =33, user_id="Vq1XBNtZdz3R22rXa9jY"},
        new tag_RankingData(){ ranking =34, user_id="x3FdvmiKyFSzEaAp9swx"},
        new tag_RankingData(){ ranking =35, user_id="VwL7bBY2b1U4qf9C6LZq"},
        new tag_RankingData(){ ranking =36, user_id="KW1bD7q1SFiCsvxJT1YL"},
        new tag_RankingData(){ ranking =37, user_id="TgAv3VvEpWURKNF5wKxu"},
        new tag_RankingData(){ ranking =38, user_id="GDNDDhrRcqYs1ETKqcGF"},
        new tag_RankingData(){ ranking =39, user_id="Qz4EMCa8A4beMnNirBUm"},
        new tag_RankingData(){ ranking =40, user_id="2hqenuB6HDJLtkMW4emm"},
        new tag_RankingData(){ ranking =41, user_id="WReUnWnBaijsKNNMVFmj"},
        new tag_RankingData(){ ranking =42, user_id="WDHuwZzLtHNmgDcmmeD9"},
        new tag_RankingData(){ ranking =43, user_id="duM3cDw1L6uRTkVQXN5m"},
        new tag_RankingData(){ ranking =44, user_id="w6TGRE751UD6RmKkyJ4p"},
        new tag_RankingData(){ ranking =45, user_id="Eg2wKM3axbjiZYr3jJNm"},
        new tag_RankingData(){ ranking =46, user_id="4Z6P9Bn1QJkEfyiHDzLy"},
        new tag_RankingData(){ ranking =47, user_id="GupUkD3qEeWwqf5HszSC"},
        new tag_RankingData(){ ranking =48, user_id="DXqBFaVMXYxtyBcYKxWA"},
        new tag_RankingData(){ ranking =49, user_id="sC58zBUusH9S4DYnannc"},
        new tag_RankingData(){ ranking =50, user_id="t6TSyMwkgvGiQN56J1gt"},
        new tag_RankingData(){ ranking =51, user_id="TnfYJyb9acrGshPqqb95"},
        new tag_RankingData(){ ranking =52, user_id="VdJazTReFvV7QGLHunii"},
        new tag_RankingData(){ ranking =53, user_id="ZktxuxdqKTqfpPm4vpME"},
        new tag_RankingData(){ ranking =54, user_id="8PDzPR5ZMcAmavq5aimP"},
        new tag_RankingData(){ ranking =55, user_id="7VpqCaM6ygFchaXv5EnE"},
        new tag_RankingData(){ ranking =56, user_id="rgaJeEsu1zRECTXXaENv"},
        new tag_RankingData(){ ranking =57, user_id="JRW3SATn2UVJSQmWbAg9"},
        new tag_RankingData(){ ranking =58, user_id="yLCBtbpEvudeLyq5mkiM"},
        new tag_RankingData(){ ranking =59, user_id="4X6gthebicJzHMsP5C9S"},
        new tag_RankingData(){ ranking =60, user_id="mPbUYk7xYJJR6cEbRKhb"},
        new tag_RankingData(){ ranking =61, user_id="mpaGhA8AAqRRALphXX4w"},
        new tag_RankingData(){ ranking =62, user_id="LTqZdKHKb9dwZ6SpcMyq"},
        new tag_RankingData(){ ranking =63, user_id="x6yXgqncn9WBnB4GzT3p"},
        new tag_RankingData(){ ranking =64, user_id="JZxsq2RiYhd8nNEb4UAp"},
    };

    /// <summary>
    /// 주유의 시련[인천 보상]
    /// </summary>
    public static tag_RankingData[] Team_Personal_Ranking_2 = new tag_RankingData[]
    {
        new tag_RankingData(){ ranking =1, user_id="8kVqL4K4zAXQnaG9W17U"},
        new tag_RankingData(){ ranking =2, user_id="NX6znLtxTHuXhhYdhRHp"},
        new tag_RankingData(){ ranking =3, user_id="yr6dqsE6sY45jpBzEMAB"},
        new tag_RankingData(){ ranking =4, user_id="CGk7jbj1a9MRFryia4hP"},
        new tag_RankingData(){ ranking =5, user_id="aEfHTEVXq5DazauEJYNt"},
        new tag_RankingData(){ ranking =6, user_id="1uSTLkTHTWPrjFjBUksE"},
        new tag_RankingData(){ ranking =7, user_id="xZH6fgK1gMVK2GzfxuYM"},
        new tag_RankingData(){ ranking =8, user_id="1t1SiT1eNUzq5JUNvrri"},
        new tag_RankingData(){ ranking =9, user_id="NXSWEb85Fu6CdwPQm4XU"},
        new tag_RankingData(){ ranking =10, user_id="NG9iqfHV9TLpeZSgd1RL"},
        new tag_RankingData(){ ranking =11, user_id="S9xREjHmNb4z7Rhw8mQg"},
        new tag_RankingData(){ ranking =12, user_id="Uu3S3jnDdNTfU1xYLTpf"},
        new tag_RankingData(){ ranking =13, user_id="PfpebUpt5Nk2K3QxWcVj"},
        new tag_RankingData(){ ranking =14, user_id="J3JJ53sGwx4rZTeW1q3e"},
        new tag_RankingData(){ ranking =15, user_id="iqMxBPrTviCyrCsFhJmz"},
        new tag_RankingData(){ ranking =16, user_id="p5UVuufDM7MD9g8cnNAu"}
    };

    /// <summary>
    /// 주유의 쌍권총[인천 보상]
    /// </summary>
    public static tag_RankingData[] Team_Personal_Ranking_3 = new tag_RankingData[]
    {
        new tag_RankingData(){ ranking =1, user_id="u7QthvuFhdB3BUpNLJKc"},
        new tag_RankingData(){ ranking =2, user_id="a2DfUnA428mkFHSiDsxX"},
        new tag_RankingData(){ ranking =3, user_id="mKPKtLvTrG7w9Att8ZCX"},
        new tag_RankingData(){ ranking =4, user_id="NB4vCeG4EaWwwK52ki6a"},
        new tag_RankingData(){ ranking =5, user_id="mAQhVPaC1TihwDhbRhLi"},
        new tag_RankingData(){ ranking =6, user_id="WrTcndE5zbkmWkA8ZBRp"},
        new tag_RankingData(){ ranking =7, user_id="Unmpi2ckkBuPvyL4djbW"},
        new tag_RankingData(){ ranking =8, user_id="4zQHxLsaJSqNBEjiT7dN"},
        new tag_RankingData(){ ranking =9, user_id="GQWiWMPc4kUshyD8kKCY"},
        new tag_RankingData(){ ranking =10, user_id="enwuLDS8JP4K7HgCrQLk"},
        new tag_RankingData(){ ranking =11, user_id="ZswNfZZV6gALFnE2EpXX"},
        new tag_RankingData(){ ranking =12, user_id="sbBL4XdS4SWuDezaqUgB"},
        new tag_RankingData(){ ranking =13, user_id="pdnRPPdBdYh2w9wy2bDs"},
        new tag_RankingData(){ ranking =14, user_id="3r5iJXjtwpsBjkwkXitQ"},
        new tag_RankingData(){ ranking =15, user_id="ekJMMDmhynKv8AAAeVts"},
        new tag_RankingData(){ ranking =16, user_id="GUjDchjKKEzt9yCMUbis"},
        new tag_RankingData(){ ranking =17, user_id="DU2u8518PdUrTQDMEwhE"},
        new tag_RankingData(){ ranking =18, user_id="Dv6k9RyZpQgRb1sWNJvb"},
        new tag_RankingData(){ ranking =19, user_id="nnLi1buj2FZzbt63EqBV"},
        new tag_RankingData(){ ranking =20, user_id="6PHG24LG9iGt4Aa6i7N1"},
        new tag_RankingData(){ ranking =21, user_id="ksv242JYR4n8cUpx13Qj"},
        new tag_RankingData(){ ranking =22, user_id="Pg6rPA9GFUJRi5kK9AAd"},
        new tag_RankingData(){ ranking =23, user_id="k8YaN3uCpzTWhnjQYcdp"},
        new tag_RankingData(){ ranking =24, user_id="4x5zHr4aAdzzky3pKYiG"},
        new tag_RankingData(){ ranking =25, user_id="3wUfy7h85NfAsCtC7Vwg"},
        new tag_RankingData(){ ranking =26, user_id="ZJkv5LyQfXheg4pm7c9y"},
        new tag_RankingData(){ ranking =27, user_id="nGdnH5Ydj8u8aqxwcy7P"},
        new tag_RankingData(){ ranking =28, user_id="dwgA8FzhcTV83ckCGs1V"},
        new tag_RankingData(){ ranking =29, user_id="PcEy5ykdAjWppQuZKCzq"},
        new tag_RankingData(){ ranking =30, user_id="DWCv8ze35TkSaUtF8Bh1"},
        new tag_RankingData(){ ranking =31, user_id="GUEtYMsh1qcykxmKNYS3"},
        new tag_RankingData(){ ranking =32, user_id="KnmdfmL4NDiGtzDw2rC5"},
        new tag_RankingData(){ ranking =33, user_id="dy1qjNyCzj3RaZHAd87P"},
        new tag_RankingData(){ ranking =34, user_id="zeX8cHwFEzP4Uu13L6VL"},
        new tag_RankingData(){ ranking =35, user_id="TcJZBFCWi2cd4WXheD3Y"},
        new tag_RankingData(){ ranking =36, user_id="hTs2d9jdgYe5Ayzzu1ik"},
        new tag_RankingData(){ ranking =37, user_id="BACb9R4y26Dah9541xiQ"},
        new tag_RankingData(){ ranking =38, user_id="CYXVFM9N8FzBSdPyNzE8"},
        new tag_RankingData(){ ranking =39, user_id="e6qqrDBdyg2pTSJFYwdh"},
        new tag_RankingData(){ ranking =40, user_id="ZQjjGUTJqVzTHuX1Fjqp"},
        new tag_RankingData(){ ranking =41, user_id="7tTC1BbgTKsNqtATeVc4"},
        new tag_RankingData(){ ranking =42, user_id="XzSqyYxCm1B6mJ723JXn"},
        new tag_RankingData(){ ranking =43, user_id="YpY1uHLZi9J817GVQgAj"},
        new tag_RankingData(){ ranking =44, user_id="CwnezzDPXUaebL9G1jzn"},
        new tag_RankingData(){ ranking =45, user_id="pZuWeAEMjDqqxa9wCTPd"},
        new tag_RankingData(){ ranking =46, user_id="bzGLjMa4ekswyjDWErqc"},
        new tag_RankingData(){ ranking =47, user_id="BfSH2vQDBH6q7EbHUDGZ"},
        new tag_RankingData(){ ranking =48, user_id="sLK5c7pUP6vtFE8qbNew"}
    };

    /// <summary>
    /// 주유의 시련[부산 보상임.]
    /// </summary>
    public static tag_RankingData[] Team_Personal_Ranking_4 = new tag_RankingData[]
    {
        new tag_RankingData(){ ranking =1, user_id="CnCVUxyBpgBTZ1H4PER2"},
        new tag_RankingData(){ ranking =2, user_id="a7VfqadGkDjPyAZS3AcB"},
        new tag_RankingData(){ ranking =3, user_id="tCsPYr24rVjh9PcAdqPB"},
        new tag_RankingData(){ ranking =4, user_id="dRjqJR83En2VnFch5inX"},
        new tag_RankingData(){ ranking =5, user_id="9wTWJFWVxmYf8XuU8pme"},
        new tag_RankingData(){ ranking =6, user_id="TUBSjg4STnetVmyLsSj2"},
        new tag_RankingData(){ ranking =7, user_id="4N3AreG3phxAZbef5KJf"},
        new tag_RankingData(){ ranking =8, user_id="VNcpU3rYhRhnty1trZQu"},
        new tag_RankingData(){ ranking =9, user_id="tYkteRa6dZ5wLqMGtG6L"},
        new tag_RankingData(){ ranking =10, user_id="uM8PQ9n1Jg2FMHunr3pz"},
        new tag_RankingData(){ ranking =11, user_id="tqpVLqjfxtUyb7Zar5br"},
        new tag_RankingData(){ ranking =12, user_id="VNLDiVMguEKAm1ijiCAj"},
        new tag_RankingData(){ ranking =13, user_id="5a4b7nrEf8depth4MtLx"},
        new tag_RankingData(){ ranking =14, user_id="8bguU1A4TMxn6WubyB1w"},
        new tag_RankingData(){ ranking =15, user_id="vZyFipXCA2QF7VhCEV1B"},
        new tag_RankingData(){ ranking =16, user_id="JqXtrAvk1Pv53tpLzTJw"},
        new tag_RankingData(){ ranking =17, user_id="s7qfwhX2jqukEda2FJqG"},
        new tag_RankingData(){ ranking =18, user_id="mXXHTGSz7ypahb4Qmvfp"},
        new tag_RankingData(){ ranking =19, user_id="B31BSL7L7gpy1DQBNecf"},
        new tag_RankingData(){ ranking =20, user_id="MHyP4fCrD2Atfhpu63us"},
        new tag_RankingData(){ ranking =21, user_id="Y1neLcjqx6Ey54ukZS84"},
        new tag_RankingData(){ ranking =22, user_id="Q78dMyaMjECxVPmLbR8A"},
        new tag_RankingData(){ ranking =23, user_id="zjJtWvyPgCQg7A6beAQq"},
        new tag_RankingData(){ ranking =24, user_id="ejfrssnD9VxuNU8jApia"},
        new tag_RankingData(){ ranking =25, user_id="UHZebE2zUytDt8iYxeY3"},
        new tag_RankingData(){ ranking =26, user_id="FpR7ESzgaESyAuWR8yMK"},
        new tag_RankingData(){ ranking =27, user_id="1Y9rZtDwa7iuWyeHiZ8V"},
        new tag_RankingData(){ ranking =28, user_id="2Se285UJ5p6KVbmND7TG"},
        new tag_RankingData(){ ranking =29, user_id="8pkag6qYs6ibTgeuRfn4"},
        new tag_RankingData(){ ranking =30, user_id="Qnu2dbAH8yYYT2GXwNNm"},
        new tag_RankingData(){ ranking =31, user_id="szZJGTkutAjzzZxKV8hp"},
        new tag_RankingData(){ ranking =32, user_id="E4rBWjY1AYyHetg6Ei2z"},
        new tag_RankingData(){ ranking =33, user_id="nZeYVpvzQ7LEviKYuwMS"}
    };

    /// <summary>
    /// 주유의 쌍권총[부산 보상임.]
    /// </summary>
    public static tag_RankingData[] Team_Personal_Ranking_5 = new tag_RankingData[]
    {
        new tag_RankingData(){ ranking =1, user_id="Ayq26DWLHJ17DL9X8kTC"},
        new tag_RankingData(){ ranking =2, user_id="EsdTy9MhjzmDhujMBHWm"},
        new tag_RankingData(){ ranking =3, user_id="HWnkFpHWziA7MeSjxHXU"},
        new tag_RankingData(){ ranking =4, user_id="QKP2pjvAQKZfxxk9NvmP"},
        new tag_RankingData(){ ranking =5, user_id="6xVz2DjSNdKDn1LsMRCj"},
        new tag_RankingData(){ ranking =6, user_id="vqyTE5jR7CJELSLAN6Hf"},
        new tag_RankingData(){ ranking =7, user_id="tMxFEWJ1ewpWFiDbc5UY"},
        new tag_RankingData(){ ranking =8, user_id="em11BGKDaRYwQVXmVXLM"},
        new tag_RankingData(){ ranking =9, user_id="zL24ckcshd7ef8kJ6x9t"},
        new tag_RankingData(){ ranking =10, user_id="tE3G2vniQDUzLiX7RAim"},
        new tag_RankingData(){ ranking =11, user_id="N4DvNEUybsHhz9peHTV2"},
        new tag_RankingData(){ ranking =12, user_id="FGCYqTFV3tEhrQwjyW3g"},
        new tag_RankingData(){ ranking =13, user_id="VKsGB9VaMUFMYiYAnrXq"},
        new tag_RankingData(){ ranking =14, user_id="buKD2q5HC8BSzpqErzQm"},
        new tag_RankingData(){ ranking =15, user_id="ukyqEmuEfg72rguxUz8u"},
        new tag_RankingData(){ ranking =16, user_id="3UzJehw8vsFDbgRzv6kX"},
        new tag_RankingData(){ ranking =17, user_id="5tFzeHUZPnLyjjncgSnJ"},
        new tag_RankingData(){ ranking =18, user_id="B9kCEqbGQ26BtcUizBQM"},
        new tag_RankingData(){ ranking =19, user_id="K81xgaavesaarBpWzXK9"},
        new tag_RankingData(){ ranking =20, user_id="4fMxMzvZpJXnw1s7C3sn"},
        new tag_RankingData(){ ranking =21, user_id="CThwdvZsXujpwvGK5svz"},
        new tag_RankingData(){ ranking =22, user_id="WkK1cfKmtHPSQi9uVg3X"},
        new tag_RankingData(){ ranking =23, user_id="9C9mFZkN4vGSqcVv9HWW"},
        new tag_RankingData(){ ranking =24, user_id="cuX2Kbcy2wgTeQnUjhMq"},
        new tag_RankingData(){ ranking =25, user_id="LkQ3EkiJKpVRRwHm57sp"},
        new tag_RankingData(){ ranking =26, user_id="8Q8WfwiuzSk7Xnq56gfy"},
        new tag_RankingData(){ ranking =27, user_id="EWVFQXiMi1BerHqvTyZ7"},
        new tag_RankingData(){ ranking =28, user_id="TbsPhyJPWyhxHu6biegb"},
        new tag_RankingData(){ ranking =29, user_id="ejj1fxZYRqdjsmdukKS2"},
        new tag_RankingData(){ ranking =30, user_id="YyRWH5jR3Y5Dgd5ZwjmW"},
        new tag_RankingData(){ ranking =31, user_id="UmCP7ZUM1bjkWUrGaMxH"},
        new tag_RankingData(){ ranking =32, user_id="4ks5LAQLXks7Tc2aZhRZ"},
        new tag_RankingData(){ ranking =33, user_id="8xjVnPa7VGU3fgrGTsaH"},
        new tag_RankingData(){ ranking =34, user_id="ggTkkCpzndV77Wd5eeKp"},
        new tag_RankingData(){ ranking =35, user_id="brjqRBEt48KfpdHZLXxJ"},
        new tag_RankingData(){ ranking =36, user_id="536SzqvyEYi5W7bLtVcb"},
        new tag_RankingData(){ ranking =37, user_id="W1RXQLb2VCxgVTZ1jbmp"},
        new tag_RankingData(){ ranking =38, user_id="6H2Jzd3qtKDvtaJR2A9K"},
        new tag_RankingData(){ ranking =39, user_id="ikGnjD4bqhU817bLWMKu"},
        new tag_RankingData(){ ranking =40, user_id="QEbTvEVh8XJ9X4Hmpw4R"},
        new tag_RankingData(){ ranking =41, user_id="LkiNUVhVUSLFzs8YQzcF"},
        new tag_RankingData(){ ranking =42, user_id="96cn3wDUeLwFDzGww19r"},
        new tag_RankingData(){ ranking =43, user_id="RfQRYVpBpTcM1LFNNKbg"},
        new tag_RankingData(){ ranking =44, user_id="UU1zWKNZXv19Jbarxjgm"},
    };

    /// <summary>
    /// Every entry pairs a rank with the same id that Total_Personal_Ranking holds at that rank;
    /// for example, ranking 8 here matches Total_Personal_Ranking[7]. Its 77 entries are not in
    /// rank order and leave gaps: ranks climb from 5 to 97, then fall from 257 to 101, and ranks 1
    /// to 4 are absent. Because position cannot stand in for rank, a lookup must read the ranking
    /// field or scan. No rank repeats within the array, and it is not part of
    /// Team_Personal_Ranking_Array.
    /// </summary>
    public static tag_RankingData[] DebugRanking = new tag_RankingData[]
    {
        new tag_RankingData(){ ranking =5, user_id="vy2c7BLXvGajjyYSxvRW"},//레이턴시
        new tag_RankingData(){ ranking =6, user_id="8kVqL4K4zAXQnaG9W17U"},

        new tag_RankingData(){ ranking =8, user_id="Ayq26DWLHJ17DL9X8kTC"},//부산
        new tag_RankingData(){ ranking =9, user_id="EsdTy9MhjzmDhujMBHWm"},//부산
        new tag_RankingData(){ ranking =10, user_id="NX6znLtxTHuXhhYdhRHp"},//인천

        new tag_RankingData(){ ranking =12, user_id="mAQhVPaC1TihwDhbRhLi"},
        new tag_RankingData(){ ranking =14, user_id="yr6dqsE6sY45jpBzEMAB"},//인천
        new tag_RankingData(){ ranking =15, user_id="CGk7jbj1a9MRFryia4hP"},//인천

        new tag_RankingData(){ ranking =17, user_id="a7VfqadGkDjPyAZS3AcB"},//부산
        new tag_RankingData(){ ranking =18, user_id="HWnkFpHWziA7MeSjxHXU"},//부산
        new tag_RankingData(){ ranking =19, user_id="tCsPYr24rVjh9PcAdqPB"},//부산

        new tag_RankingData(){ ranking =21, user_id="dRjqJR83En2VnFch5inX"},//부산
        new tag_RankingData(){ ranking =22, user_id="9wTWJFWVxmYf8XuU8pme"},//부산
        new tag_RankingData(){ ranking =24, user_id="CCZduXEkiDHwaF6T8B6r"},//쌍권총
        new tag_RankingData(){ ranking =25, user_id="aEfHTEVXq5DazauEJYNt"},
        new tag_RankingData(){ ranking =27, user_id="TUBSjg4STnetVmyLsSj2"},//부산
        new tag_RankingData(){ ranking =28, user_id="yQBHv3Pc4g4wBiRpSsUd"},
        new tag_RankingData(){ ranking =30, user_id="xZH6fgK1gMVK2GzfxuYM"},//인천
        new tag_RankingData(){ ranking =37, user_id="YRTCkLjRDQvJTdPJJeS3"},
        new tag_RankingData(){ ranking =39, user_id="UASqtnBMFfwm3kRV46z4"},
        new tag_RankingData(){ ranking =42, user_id="sXZS9XFJqXrjMqbyNGJj"},
        new tag_RankingData(){ ranking =43, user_id="vqyTE5jR7CJELSLAN6Hf"},//부산

        new tag_RankingData(){ ranking =45, user_id="tMxFEWJ1ewpWFiDbc5UY"},//부산
        new tag_RankingData(){ ranking =46, user_id="tYkteRa6dZ5wLqMGtG6L"},//부산
        new tag_RankingData(){ ranking =49, user_id="em11BGKDaRYwQVXmVXLM"},//부산

        new tag_RankingData(){ ranking =51, user_id="JdLJg693tmktWyrhcKZS"},//쌍권총

        new tag_RankingData(){ ranking =53, user_id="ZswNfZZV6gALFnE2EpXX"},//쌍권총
        new tag_RankingData(){ ranking =54, user_id="uM8PQ9n1Jg2FMHunr3pz"},
        new tag_RankingData(){ ranking =56, user_id="sbBL4XdS4SWuDezaqUgB"},//쌍권총

        new tag_RankingData(){ ranking =57, user_id="tqpVLqjfxtUyb7Zar5br"},
        new tag_RankingData(){ ranking =58, user_id="tE3G2vniQDUzLiX7RAim"},//쌍권총

        new tag_RankingData(){ ranking =60, user_id="pdnRPPdBdYh2w9wy2bDs"},//쌍권총
        new tag_RankingData(){ ranking =61, user_id="VNLDiVMguEKAm1ijiCAj"},
        new tag_RankingData(){ ranking =62, user_id="N4DvNEUybsHhz9peHTV2"},//쌍권총
        new tag_RankingData(){ ranking =63, user_id="5a4b7nrEf8depth4MtLx"},

        new tag_RankingData(){ ranking =66, user_id="N3M1Kf38a5QCtKW65qC6"},//레이턴시
        new tag_RankingData(){ ranking =67, user_id="NDeFbRTiZZjYaEke73L3"},
        new tag_RankingData(){ ranking =70, user_id="NXSWEb85Fu6CdwPQm4XU"},//인천
        new tag_RankingData(){ ranking =72, user_id="7h1YbcwTgGbp1m53RWQL"},
        new tag_RankingData(){ ranking =73, user_id="3r5iJXjtwpsBjkwkXitQ"},//인천
        new tag_RankingData(){ ranking =74, user_id="jqG7x1fdi5Gs7zgwdPnz"},
        new tag_RankingData(){ ranking =75, user_id="9QFVjzBegr4nSBsTGyN9"},

        new tag_RankingData(){ ranking =83, user_id="UFAdzQL2z85YBJkEs1gW"},

        new tag_RankingData(){ ranking =84, user_id="VKsGB9VaMUFMYiYAnrXq"},//부산

        new tag_RankingData(){ ranking =88, user_id="KUhUFg3TJdhZQVf1tsmk"},
        new tag_RankingData(){ ranking =93, user_id="nnLi1buj2FZzbt63EqBV"},//인천
        new tag_RankingData(){ ranking =95, user_id="S9xREjHmNb4z7Rhw8mQg"},
        new tag_RankingData(){ ranking =96, user_id="LR17ZgkL7ejbmKFk49rA"},//쌍권총
        new tag_RankingData(){ ranking =97, user_id="6PHG24LG9iGt4Aa6i7N1"},//쌍권총

        new tag_RankingData(){ ranking =257, user_id="x6yXgqncn9WBnB4GzT3p"},
        new tag_RankingData(){ ranking =240, user_id="pZuWeAEMjDqqxa9wCTPd"},//인천
        new tag_RankingData(){ ranking =220, user_id="7tTC1BbgTKsNqtATeVc4"},//인천
        new tag_RankingData(){ ranking =210, user_id="ggTkkCpzndV77Wd5eeKp"},//부산
        new tag_RankingData(){ ranking =200, user_id="zjwWHUCUFwn5aKcRbDSd"},//레이턴시
        new tag_RankingData(){ ranking =197, user_id="FpR7ESzgaESyAuWR8yMK"},//부산
        new tag_RankingData(){ ranking =194, user_id="HeNh4damDsXLJuxyx7fi"},//레이턴시
        new tag_RankingData(){ ranking =186, user_id="4Z6P9Bn1QJkEfyiHDzLy"},
        new tag_RankingData(){ ranking =185, user_id="4ks5LAQLXks7Tc2aZhRZ"},//부산
        new tag_RankingData(){ ranking =184, user_id="Eg2wKM3axbjiZYr3jJNm"},//쌍권총
        new tag_RankingData(){ ranking =173, user_id="KnmdfmL4NDiGtzDw2rC5"},//인천
        new tag_RankingData(){ ranking =171, user_id="WReUnWnBaijsKNNMVFmj"},//쌍권총
        new tag_RankingData(){ ranking =166, user_id="YyRWH5jR3Y5Dgd5ZwjmW"},//부산
        new tag_RankingData(){ ranking =164, user_id="2hqenuB6HDJLtkMW4emm"},//쌍권총
        new tag_RankingData(){ ranking =149, user_id="mXXHTGSz7ypahb4Qmvfp"},//부산
        new tag_RankingData(){ ranking =143, user_id="uxGfPmA2WN5Hm2NKVqaB"},//레이턴시
        new tag_RankingData(){ ranking =142, user_id="cuX2Kbcy2wgTeQnUjhMq"},//쌍권총
        new tag_RankingData(){ ranking =136, user_id="PcEy5ykdAjWppQuZKCzq"},//인천
        new tag_RankingData(){ ranking =133, user_id="QByC88jQk9NKhqKHM948"},//쌍권총
        new tag_RankingData(){ ranking =130, user_id="tHbhF7Wb9qwk7asfBLQz"},
        new tag_RankingData(){ ranking =128, user_id="Uu3S3jnDdNTfU1xYLTpf"},//인천
        new tag_RankingData(){ ranking =127, user_id="dwgA8FzhcTV83ckCGs1V"},//인천
        new tag_RankingData(){ ranking =125, user_id="ZJkv5LyQfXheg4pm7c9y"},//인천
        new tag_RankingData(){ ranking =123, user_id="4fMxMzvZpJXnw1s7C3sn"},
        new tag_RankingData(){ ranking =113, user_id="k8YaN3uCpzTWhnjQYcdp"},//인천
        new tag_RankingData(){ ranking =108, user_id="CkLsmQ1nTPVumNWBxJxA"},//쌍권총
        new tag_RankingData(){ ranking =102, user_id="buKD2q5HC8BSzpqErzQm"},//부산
        new tag_RankingData(){ ranking =101, user_id="ksv242JYR4n8cUpx13Qj"}//인천
    };

    /// <summary>
    /// Collects the six team tables so a caller can pick one by number: index k returns
    /// Team_Personal_Ranking_k. Valid indexes are 0 to 5, and index 6 throws
    /// IndexOutOfRangeException. It holds the arrays themselves, not copies, so writing
    /// Team_Personal_Ranking_Array[1][0].ranking changes Team_Personal_Ranking_1 too. Static field
    /// initializers run in textual order, so this field must stay below the six it lists; declared
    /// above them, it would capture six nulls. The fields are not readonly, so assigning a new
    /// array to Team_Personal_Ranking_0 later leaves this slot pointing at the old one.
    /// </summary>
    public static tag_RankingData[][] Team_Personal_Ranking_Array = new tag_RankingData[][]
    {
        Team_Personal_Ranking_0,
        Team_Personal_Ranking_1,
        Team_Personal_Ranking_2,
        Team_Personal_Ranking_3,
        Team_Personal_Ranking_4,
        Team_Personal_Ranking_5,
    };

    /// <summary>
    /// 주유의 전서버!! [타임어택 보상]
    /// </summary>
    public static tag_RankingData[] Total_Personal_Ranking = new tag_RankingData[]
    {
        new tag_RankingData(){ ranking =1, user_id="u7QthvuFhdB3BUpNLJKc"},
        new tag_RankingData(){ ranking =2, user_id="a2DfUnA428mkFHSiDsxX"},
        new tag_RankingData(){ ranking =3, user_id="mKPKtLvTrG7w9Att8ZCX"},
        new tag_RankingData(){ ranking =4, user_id="CnCVUxyBpgBTZ1H4PER2"},
        new tag_RankingData(){ ranking =5, user_id="vy2c7BLXvGajjyYSxvRW"},
        new tag_RankingData(){ ranking =6, user_id="8kVqL4K4zAXQnaG9W17U"},
        new tag_RankingData(){ ranking =7, user_id="NB4vCeG4EaWwwK52ki6a"},
        new tag_RankingData(){ ranking =8, user_id="Ayq26DWLHJ17DL9X8kTC"},
        new tag_RankingData(){ ranking =9, user_id="EsdTy9MhjzmDhujMBHWm"},
        new tag_RankingData(){ ranking =10, user_id="NX6znLtxTHuXhhYdhRHp"},
        new tag_RankingData(){ ranking =11, user_id="ZAr7C5fZBUhfBmPFDCmM"},
        new tag_RankingData(){ ranking =12, user_id="mAQhVPaC1TihwDhbRhLi"},
        new tag_RankingData(){ ranking =13, user_id="wpzv357FzDJbT5CkBEn4"},
        new tag_RankingData(){ ranking =14, user_id="yr6dqsE6sY45jpBzEMAB"},
        new tag_RankingData(){ ranking =15, user_id="CGk7jbj1a9MRFryia4hP"},
        new tag_RankingData(){ ranking =16, user_id="WrTcndE5zbkmWkA8ZBRp"},
        new tag_RankingData(){ ranking =17, user_id="a7VfqadGkDjPyAZS3AcB"},
        new tag_RankingData(){ ranking =18, user_id="HWnkFpHWziA7MeSjxHXU"},
        new tag_RankingData(){ ranking =19, user_id="tCsPYr24rVjh9PcAdqPB"},
        new tag_RankingData(){ ranking =20, user_id="QKP2pjvAQKZfxxk9NvmP"},
        new tag_RankingData(){ ranking =21, user_id="dRjqJR83En2VnFch5inX"},
        new tag_RankingData(){ ranking =22, user_id="9wTWJFWVxmYf8XuU8pme"},
        new tag_RankingData(){ ranking =23, user_id="Unmpi2ckkBuPvyL4djbW"},
        new tag_RankingData(){ ranking =24, user_id="CCZduXEkiDHwaF6T8B6r"},
        new tag_RankingData(){ ranking =25, user_id="aEfHTEVXq5DazauEJYNt"},
        new tag_RankingData(){ ranking =26, user_id="1uSTLkTHTWPrjFjBUksE"},
        new tag_RankingData(){ ranking =27, user_id="TUBSjg4STnetVmyLsSj2"},
        new tag_RankingData(){ ranking =28, user_id="yQBHv3Pc4g4wBiRpSsUd"},
        new tag_RankingData(){ ranking =29, user_id="E7CjtE3zTGX9T2JsiVCY"},
        new tag_RankingData(){ ranking =30, user_id="xZH6fgK1gMVK2GzfxuYM"},
        new tag_RankingData(){ ranking =31, user_id="Gh2bct57sJDwuzb23Ucv"},
        new tag_RankingData(){ ranking =32, user_id="4Dn2fuxCPhNtsqWgzbuK"},
        new tag_RankingData(){ ranking =33, user_id="7BUCE4vW4D7pyKspETBx"},
        new tag_RankingData(){ ranking =34, user_id="6xVz2DjSNdKDn1LsMRCj"},
        new tag_RankingData(){ ranking =35, user_id="bCRGijYXVFta5gbUrz9q"},
        new tag_RankingData(){ ranking =36, user_id="8Ma4uAv5g399VcS89q31"},
        new tag_RankingData(){ ranking =37, user_id="YRTCkLjRDQvJTdPJJeS3"},
        new tag_RankingData(){ ranking =38, user_id="4zQHxLsaJSqNBEjiT7dN"},
        new tag_RankingData(){ ranking =39, user_id="UASqtnBMFfwm3kRV46z4"},
        new tag_RankingData(){ ranking =40, user_id="4N3AreG3phxAZbef5KJf"},
        new tag_RankingData(){ ranking =41, user_id="GQWiWMPc4kUshyD8kKCY"},
        new tag_RankingData(){ ranking =42, user_id="sXZS9XFJqXrjMqbyNGJj"},
        new tag_RankingData(){ ranking =43, user_id="vqyTE5jR7CJELSLAN6Hf"},
        new tag_RankingData(){ ranking =44, user_id="VNcpU3rYhRhnty1trZQu"},
        new tag_RankingData(){ ranking =45, user_id="tMxFEWJ1ewpWFiDbc5UY"},
        new tag_RankingData(){ ranking =46, user_id="tYkteRa6dZ5wLqMGtG6L"},
        new tag_RankingData(){ ranking =47, user_id="XwDqi9JQKAVLDcZbq3ZM"},
        new tag_RankingData(){ ranking =48, user_id="UFa98qFSymbcrECdxSgC"},
        new tag_RankingData(){ ranking =49, user_id="em11BGKDaRYwQVXmVXLM"},
        new tag_RankingData(){ ranking =50, user_id="zL24ckcshd7ef8kJ6x9t"},
        new tag_RankingData(){ ranking =51, user_id="JdLJg693tmktWyrhcKZS"},
        new tag_RankingData(){ ranking =52, user_id="enwuLDS8JP4K7HgCrQLk"},
        new tag_RankingData(){ ranking =53, user_id="ZswNfZZV6gALFnE2EpXX"},
        new tag_RankingData(){ ranking =54, user_id="uM8PQ9n1Jg2FMHunr3pz"},
        new tag_RankingData(){ ranking =55, user_id="hJcqkygf9TMFtzRiHxWz"},
        new tag_RankingData(){ ranking =56, user_id="sbBL4XdS4SWuDezaqUgB"},
        new tag_RankingData(){ ranking =57, user_id="tqpVLqjfxtUyb7Zar5br"},
        new tag_RankingData(){ ranking =58, user_id="tE3G2vniQDUzLiX7RAim"},
        new tag_RankingData(){ ranking =59, user_id="eDcb1b2wQuzV3Z5qEXX6"},
        new tag_RankingData(){ ranking =60, user_id="pdnRPPdBdYh2w9wy2bDs"},
        new tag_RankingData(){ ranking =61, user_id="VNLDiVMguEKAm1ijiCAj"},
        new tag_RankingData(){ ranking =62, user_id="N4DvNEUybsHhz9peHTV2"},
        new tag_RankingData(){ ranking =63, user_id="5a4b7nrEf8depth4MtLx"},
        new tag_RankingData(){ ranking =64, user_id="t7ahrkiRuWK24cqXVfJ2"},
        new tag_RankingData(){ ranking =65, user_id="8bguU1A4TMxn6WubyB1w"},
        new tag_RankingData(){ ranking =66, user_id="N3M1Kf38a5QCtKW65qC6"},
        new tag_RankingData(){ ranking =67, user_id="NDeFbRTiZZjYaEke73L3"},
        new tag_RankingData(){ ranking =68, user_id="7Pm7jBaGmXRhtEKA6MXE"},
        new tag_RankingData(){ ranking =69, user_id="1t1SiT1eNUzq5JUNvrri"},
        new tag_RankingData(){ ranking =70, user_id="NXSWEb85Fu6CdwPQm4XU"},
        new tag_RankingData(){ ranking =71, user_id="bKxdrfriJZchLFh3Vf2Q"},
        new tag_RankingData(){ ranking =72, user_id="7h1YbcwTgGbp1m53RWQL"},
        new tag_RankingData(){ ranking =73, user_id="3r5iJXjtwpsBjkwkXitQ"},
        new tag_RankingData(){ ranking =74, user_id="jqG7x1fdi5Gs7zgwdPnz"},
        new tag_RankingData(){ ranking =75, user_id="9QFVjzBegr4nSBsTGyN9"},
        new tag_RankingData(){ ranking =76, user_id="XLr7i1TML7M9haRQZSYj"},
        new tag_RankingData(){ ranking =77, user_id="NG9iqfHV9TLpeZSgd1RL"},
        new tag_RankingData(){ ranking =78, user_id="vZyFipXCA2QF7VhCEV1B"},
        new tag_RankingData(){ ranking =79, user_id="zsEcVcAUz7Q1sUqcMBNW"},
        new tag_RankingData(){ ranking =80, user_id="FGCYqTFV3tEhrQwjyW3g"},
        new tag_RankingData(){ ranking =81, user_id="gCzkPKFCfDB6Fjq2L7Ac"},
        new tag_RankingData(){ ranking =82, user_id="D6AUbWqN1cR32rs3MMfz"},
        new tag_RankingData(){ ranking =83, user_id="UFAdzQL2z85YBJkEs1gW"},
        new tag_RankingData(){ ranking =84, user_id="VKsGB9VaMUFMYiYAnrXq"},
        new tag_RankingData(){ ranking =85, user_id="JqXtrAvk1Pv53tpLzTJw"},
        new tag_RankingData(){ ranking =86, user_id="ekJMMDmhynKv8AAAeVts"},
        new tag_RankingData(){ ranking =87, user_id="GStEdx9kMSmcUPfViJKk"},
        new tag_RankingData(){ ranking =88, user_id="KUhUFg3TJdhZQVf1tsmk"},
        new tag_RankingData(){ ranking =89, user_id="GUjDchjKKEzt9yCMUbis"},
        new tag_RankingData(){ ranking =90, user_id="St6gbnywMsDhdyz22Que"},
        new tag_RankingData(){ ranking =91, user_id="DU2u8518PdUrTQDMEwhE"},
        new tag_RankingData(){ ranking =92, user_id="Dv6k9RyZpQgRb1sWNJvb"},
        new tag_RankingData(){ ranking =93, user_id="nnLi1buj2FZzbt63EqBV"},
        new tag_RankingData(){ ranking =94, user_id="A6gr2Knt2RX5ZaQKjKsx"},
        new tag_RankingData(){ ranking =95, user_id="S9xREjHmNb4z7Rhw8mQg"},
        new tag_RankingData(){ ranking =96, user_id="LR17ZgkL7ejbmKFk49rA"},
        new tag_RankingData(){ ranking =97, user_id="6PHG24LG9iGt4Aa6i7N1"},
        new tag_RankingData(){ ranking =98, user_id="qWainEcCN2K2F6JbNqL7"},
        new tag_RankingData(){ ranking =99, user_id="SJgWFvkUpy4RcVsXeWYJ"},
        new tag_RankingData(){ ranking =100, user_id="J8uBUFz99ivz8agK6uJP"},
        new tag_RankingData(){ ranking =101, user_id="ksv242JYR4n8cUpx13Qj"},
        new tag_RankingData(){ ranking =102, user_id="buKD2q5HC8BSzpqErzQm"},
        new tag_RankingData(){ ranking =103, user_id="Md9zLJwmectg7pZBx9TX"},
        new tag_RankingData(){ ranking =104, user_id="2gkLQCQbM2Pz5sHn8Rgx"},
        new tag_RankingData(){ ranking =105, user_id="AagvHB594AW74jtA9kGK"},
        new tag_RankingData(){ ranking =106, user_id="ukyqEmuEfg72rguxUz8u"},
        new tag_RankingData(){ ranking =107, user_id="81TH6TaH9v8XWijM9nys"},
        new tag_RankingData(){ ranking =108, user_id="CkLsmQ1nTPVumNWBxJxA"},
        new tag_RankingData(){ ranking =109, user_id="3UzJehw8vsFDbgRzv6kX"},
        new tag_RankingData(){ ranking =110, user_id="EfvMSWEPSzEbtaUNzXNE"},
        new tag_RankingData(){ ranking =111, user_id="Pg6rPA9GFUJRi5kK9AAd"},
        new tag_RankingData(){ ranking =112, user_id="UT88PrZ56cEfpwyRYyY5"},
        new tag_RankingData(){ ranking =113, user_id="k8YaN3uCpzTWhnjQYcdp"},
        new tag_RankingData(){ ranking =114, user_id="4x5zHr4aAdzzky3pKYiG"},
        new tag_RankingData(){ ranking =115, user_id="UprVT1vwknCnFDRF8fCh"},
        new tag_RankingData(){ ranking =116, user_id="5tFzeHUZPnLyjjncgSnJ"},
        new tag_RankingData(){ ranking =117, user_id="B9kCEqbGQ26BtcUizBQM"},
        new tag_RankingData(){ ranking =118, user_id="3wUfy7h85NfAsCtC7Vwg"},
        new tag_RankingData(){ ranking =119, user_id="98JM34TE4XqVV56aqkKt"},
        new tag_RankingData(){ ranking =120, user_id="CPmmufqx1zzhL5xckidj"},
        new tag_RankingData(){ ranking =121, user_id="K81xgaavesaarBpWzXK9"},
        new tag_RankingData(){ ranking =122, user_id="s7qfwhX2jqukEda2FJqG"},
        new tag_RankingData(){ ranking =123, user_id="4fMxMzvZpJXnw1s7C3sn"},
        new tag_RankingData(){ ranking =124, user_id="CThwdvZsXujpwvGK5svz"},
        new tag_RankingData(){ ranking =125, user_id="ZJkv5LyQfXheg4pm7c9y"},
        new tag_RankingData(){ ranking =126, user_id="nGdnH5Ydj8u8aqxwcy7P"},
        new tag_RankingData(){ ranking =127, user_id="dwgA8FzhcTV83ckCGs1V"},
        new tag_RankingData(){ ranking =128, user_id="Uu3S3jnDdNTfU1xYLTpf"},
        new tag_RankingData(){ ranking =129, user_id="94RBdwyTCv9KFmZXEBmg"},
        new tag_RankingData(){ ranking =130, user_id="tHbhF7Wb9qwk7asfBLQz"},
        new tag_RankingData(){ ranking =131, user_id="WkK1cfKmtHPSQi9uVg3X"},
        new tag_RankingData(){ ranking =132, user_id="eRt66rW6NphiHwiHbU6g"},
        new tag_RankingData(){ ranking =133, user_id="QByC88jQk9NKhqKHM948"},
        new tag_RankingData(){ ranking =134, user_id="paJ5UwXTSsKN1saMGrHW"},
        new tag_RankingData(){ ranking =135, user_id="Vq1XBNtZdz3R22rXa9jY"},
        new tag_RankingData(){ ranking =136, user_id="PcEy5ykdAjWppQuZKCzq"},
        new tag_RankingData(){ ranking =137, user_id="8mPjiqpGYYvfJQcftCBq"},
        new tag_RankingData(){ ranking =138, user_id="A17ekd7SvaRmFsmxH3ZB"},
        new tag_RankingData(){ ranking =139, user_id="DWCv8ze35TkSaUtF8Bh1"},
        new tag_RankingData(){ ranking =140, user_id="9C9mFZkN4vGSqcVv9HWW"},
        new tag_RankingData(){ ranking =141, user_id="PfpebUpt5Nk2K3QxWcVj"},
        new tag_RankingData(){ ranking =142, user_id="cuX2Kbcy2wgTeQnUjhMq"},
        new tag_RankingData(){ ranking =143, user_id="uxGfPmA2WN5Hm2NKVqaB"},
        new tag_RankingData(){ ranking =144, user_id="x3FdvmiKyFSzEaAp9swx"},
        new tag_RankingData(){ ranking =145, user_id="VwL7bBY2b1U4qf9C6LZq"},
        new tag_RankingData(){ ranking =146, user_id="LeCdc23CBVb5cgtczasq"},
        new tag_RankingData(){ ranking =147, user_id="6nuyEXCGt7GcTcrVQZNZ"},
        new tag_RankingData(){ ranking =148, user_id="LkQ3EkiJKpVRRwHm57sp"},
        new tag_RankingData(){ ranking =149, user_id="mXXHTGSz7ypahb4Qmvfp"},
        new tag_RankingData(){ ranking =150, user_id="8Q8WfwiuzSk7Xnq56gfy"},
        new tag_RankingData(){ ranking =151, user_id="EWVFQXiMi1BerHqvTyZ7"},
        new tag_RankingData(){ ranking =152, user_id="GUEtYMsh1qcykxmKNYS3"},
        new tag_RankingData(){ ranking =153, user_id="qw8LYFYhfqGX6b952HET"},
        new tag_RankingData(){ ranking =154, user_id="TbsPhyJPWyhxHu6biegb"},
        new tag_RankingData(){ ranking =155, user_id="KW1bD7q1SFiCsvxJT1YL"},
        new tag_RankingData(){ ranking =156, user_id="uz8YvWSqKSMxeHWHXWNE"},
        new tag_RankingData(){ ranking =157, user_id="B31BSL7L7gpy1DQBNecf"},
        new tag_RankingData(){ ranking =158, user_id="ejj1fxZYRqdjsmdukKS2"},
        new tag_RankingData(){ ranking =159, user_id="MdFQPZNFFYJDcaeG2SXf"},
        new tag_RankingData(){ ranking =160, user_id="TgAv3VvEpWURKNF5wKxu"},
        new tag_RankingData(){ ranking =161, user_id="MHyP4fCrD2Atfhpu63us"},
        new tag_RankingData(){ ranking =162, user_id="GDNDDhrRcqYs1ETKqcGF"},
        new tag_RankingData(){ ranking =163, user_id="Qz4EMCa8A4beMnNirBUm"},
        new tag_RankingData(){ ranking =164, user_id="2hqenuB6HDJLtkMW4emm"},
        new tag_RankingData(){ ranking =165, user_id="Y1neLcjqx6Ey54ukZS84"},
        new tag_RankingData(){ ranking =166, user_id="YyRWH5jR3Y5Dgd5ZwjmW"},
        new tag_RankingData(){ ranking =167, user_id="7uiHDd59RbkP4N1wB7fd"},
        new tag_RankingData(){ ranking =168, user_id="Q78dMyaMjECxVPmLbR8A"},
        new tag_RankingData(){ ranking =169, user_id="7rrU41TQfCPD5vssHCrY"},
        new tag_RankingData(){ ranking =170, user_id="UmCP7ZUM1bjkWUrGaMxH"},
        new tag_RankingData(){ ranking =171, user_id="WReUnWnBaijsKNNMVFmj"},
        new tag_RankingData(){ ranking =172, user_id="hX49Vs9ywF7evqQVuwUr"},
        new tag_RankingData(){ ranking =173, user_id="KnmdfmL4NDiGtzDw2rC5"},
        new tag_RankingData(){ ranking =174, user_id="WDHuwZzLtHNmgDcmmeD9"},
        new tag_RankingData(){ ranking =175, user_id="zjJtWvyPgCQg7A6beAQq"},
        new tag_RankingData(){ ranking =176, user_id="dy1qjNyCzj3RaZHAd87P"},
        new tag_RankingData(){ ranking =177, user_id="zeX8cHwFEzP4Uu13L6VL"},
        new tag_RankingData(){ ranking =178, user_id="duM3cDw1L6uRTkVQXN5m"},
        new tag_RankingData(){ ranking =179, user_id="w6TGRE751UD6RmKkyJ4p"},
        new tag_RankingData(){ ranking =180, user_id="v1jCQPEsVg5kzReMDEAd"},
        new tag_RankingData(){ ranking =181, user_id="6Tqg8ue2jRsGQS1wDxVQ"},
        new tag_RankingData(){ ranking =182, user_id="TcJZBFCWi2cd4WXheD3Y"},
        new tag_RankingData(){ ranking =183, user_id="ejfrssnD9VxuNU8jApia"},
        new tag_RankingData(){ ranking =184, user_id="Eg2wKM3axbjiZYr3jJNm"},
        new tag_RankingData(){ ranking =185, user_id="4ks5LAQLXks7Tc2aZhRZ"},
        new tag_RankingData(){ ranking =186, user_id="4Z6P9Bn1QJkEfyiHDzLy"},
        new tag_RankingData(){ ranking =187, user_id="peAf9vAYeGcEWPUNhChk"},
        new tag_RankingData(){ ranking =188, user_id="hTs2d9jdgYe5Ayzzu1ik"},
        new tag_RankingData(){ ranking =189, user_id="BACb9R4y26Dah9541xiQ"},
        new tag_RankingData(){ ranking =190, user_id="UHZebE2zUytDt8iYxeY3"},
        new tag_RankingData(){ ranking =191, user_id="GupUkD3qEeWwqf5HszSC"},
        new tag_RankingData(){ ranking =192, user_id="Hq8x9RtkUy1hFMsAMfFH"},
        new tag_RankingData(){ ranking =193, user_id="CYXVFM9N8FzBSdPyNzE8"},
        new tag_RankingData(){ ranking =194, user_id="HeNh4damDsXLJuxyx7fi"},
        new tag_RankingData(){ ranking =195, user_id="iwbFWKE4HdRvAJYGGNSZ"},
        new tag_RankingData(){ ranking =196, user_id="e6qqrDBdyg2pTSJFYwdh"},
        new tag_RankingData(){ ranking =197, user_id="FpR7ESzgaESyAuWR8yMK"},
        new tag_RankingData(){ ranking =198, user_id="YGGG4sphutkFH7dKxDiK"},
        new tag_RankingData(){ ranking =199, user_id="DXqBFaVMXYxtyBcYKxWA"},
        new tag_RankingData(){ ranking =200, user_id="zjwWHUCUFwn5aKcRbDSd"},
        new tag_RankingData(){ ranking =201, user_id="1Y9rZtDwa7iuWyeHiZ8V"},
        new tag_RankingData(){ ranking =202, user_id="8aPu3YJ91vPwKsWkPjR1"},
        new tag_RankingData(){ ranking =203, user_id="2UFrYGfqS6jYzUWs123Y"},
        new tag_RankingData(){ ranking =204, user_id="sC58zBUusH9S4DYnannc"},
        new tag_RankingData(){ ranking =205, user_id="8xjVnPa7VGU3fgrGTsaH"},
        new tag_RankingData(){ ranking =206, user_id="t6TSyMwkgvGiQN56J1gt"},
        new tag_RankingData(){ ranking =207, user_id="TnfYJyb9acrGshPqqb95"},
        new tag_RankingData(){ ranking =208, user_id="J3JJ53sGwx4rZTeW1q3e"},
        new tag_RankingData(){ ranking =209, user_id="VdJazTReFvV7QGLHunii"},
        new tag_RankingData(){ ranking =210, user_id="ggTkkCpzndV77Wd5eeKp"},
        new tag_RankingData(){ ranking =211, user_id="brjqRBEt48KfpdHZLXxJ"},
        new tag_RankingData(){ ranking =212, user_id="ZQjjGUTJqVzTHuX1Fjqp"},
        new tag_RankingData(){ ranking =213, user_id="ZktxuxdqKTqfpPm4vpME"},
        new tag_RankingData(){ ranking =214, user_id="536SzqvyEYi5W7bLtVcb"},
        new tag_RankingData(){ ranking =215, user_id="2Se285UJ5p6KVbmND7TG"},
        new tag_RankingData(){ ranking =216, user_id="ES4B2UM4ZEppscytuH6f"},
        new tag_RankingData(){ ranking =217, user_id="x4Ve5e6D2KzThCJuMyij"},
        new tag_RankingData(){ ranking =218, user_id="8PDzPR5ZMcAmavq5aimP"},
        new tag_RankingData(){ ranking =219, user_id="W1RXQLb2VCxgVTZ1jbmp"},
        new tag_RankingData(){ ranking =220, user_id="7tTC1BbgTKsNqtATeVc4"},
        new tag_RankingData(){ ranking =221, user_id="7VpqCaM6ygFchaXv5EnE"},
        new tag_RankingData(){ ranking =222, user_id="6H2Jzd3qtKDvtaJR2A9K"},
        new tag_RankingData(){ ranking =223, user_id="iqMxBPrTviCyrCsFhJmz"},
        new tag_RankingData(){ ranking =224, user_id="rgaJeEsu1zRECTXXaENv"},
        new tag_RankingData(){ ranking =225, user_id="fZNQh6JUBM7vuRwbGGXv"},
        new tag_RankingData(){ ranking =226, user_id="XzSqyYxCm1B6mJ723JXn"},
        new tag_RankingData(){ ranking =227, user_id="JRW3SATn2UVJSQmWbAg9"},
        new tag_RankingData(){ ranking =228, user_id="yLCBtbpEvudeLyq5mkiM"},
        new tag_RankingData(){ ranking =229, user_id="YpY1uHLZi9J817GVQgAj"},
        new tag_RankingData(){ ranking =230, user_id="8pkag6qYs6ibTgeuRfn4"},
        new tag_RankingData(){ ranking =231, user_id="4X6gthebicJzHMsP5C9S"},
        new tag_RankingData(){ ranking =232, user_id="iNxAA8jCyD5fRrPct22P"},
        new tag_RankingData(){ ranking =233, user_id="wqnnGNrWupk7tiWuVssf"},
        new tag_RankingData(){ ranking =234, user_id="Qnu2dbAH8yYYT2GXwNNm"},
        new tag_RankingData(){ ranking =235, user_id="p5UVuufDM7MD9g8cnNAu"},
        new tag_RankingData(){ ranking =236, user_id="mPbUYk7xYJJR6cEbRKhb"},
        new tag_RankingData(){ ranking =237, user_id="UEmfkTmivExZizhSA7TX"},
        new tag_RankingData(){ ranking =238, user_id="CwnezzDPXUaebL9G1jzn"},
        new tag_RankingData(){ ranking =239, user_id="ZUxdEe2FC9LrXt2HPwa2"},
        new tag_RankingData(){ ranking =240, user_id="pZuWeAEMjDqqxa9wCTPd"},
        new tag_RankingData(){ ranking =241, user_id="A7md8JnFzysVU2kvdx86"},
        new tag_RankingData(){ ranking =242, user_id="ikGnjD4bqhU817bLWMKu"},
        new tag_RankingData(){ ranking =243, user_id="RKGXAtDdYukh7nFtAwSh"},
        new tag_RankingData(){ ranking =244, user_id="QEbTvEVh8XJ9X4Hmpw4R"},
        new tag_RankingData(){ ranking =245, user_id="LkiNUVhVUSLFzs8YQzcF"},
        new tag_RankingData(){ ranking =246, user_id="mpaGhA8AAqRRALphXX4w"},
        new tag_RankingData(){ ranking =247, user_id="96cn3wDUeLwFDzGww19r"},
        new tag_RankingData(){ ranking =248, user_id="LTqZdKHKb9dwZ6SpcMyq"},
        new tag_RankingData(){ ranking =249, user_id="bzGLjMa4ekswyjDWErqc"},
        new tag_RankingData(){ ranking =250, user_id="BfSH2vQDBH6q7EbHUDGZ"},
        new tag_RankingData(){ ranking =251, user_id="RfQRYVpBpTcM1LFNNKbg"},
        new tag_RankingData(){ ranking =252, user_id="Xn4Z6eauXfin5PW2dV2Q"},
        new tag_RankingData(){ ranking =253, user_id="szZJGTkutAjzzZxKV8hp"},
        new tag_RankingData(){ ranking =254, user_id="E4rBWjY1AYyHetg6Ei2z"},
        new tag_RankingData(){ ranking =255, user_id="sLK5c7pUP6vtFE8qbNew"},
        new tag_RankingData(){ ranking =256, user_id="nZeYVpvzQ7LEviKYuwMS"},
        new tag_RankingData(){ ranking =257, user_id="x6yXgqncn9WBnB4GzT3p"},
        new tag_RankingData(){ ranking =258, user_id="AandGVATAxq1Wu8w2xFv"},
        new tag_RankingData(){ ranking =259, user_id="3CiUaG4eKd85sujzzvQu"},
        new tag_RankingData(){ ranking =260, user_id="JZxsq2RiYhd8nNEb4UAp"},
        new tag_RankingData(){ ranking =261, user_id="UU1zWKNZXv19Jbarxjgm"}
    };
}

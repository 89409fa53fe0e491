-- Tables that CKRGETYM reads (SQL Server).

-- 処理月 (処理月数 1 = 当期の最初の月, 16 = 翌期の最初の月); 年月 is yyyyMM, the days yyyyMMdd.
CREATE TABLE KF05 (
    処理月数 int NOT NULL PRIMARY KEY,
    年月 int NOT NULL,
    処理日範囲月初 int NOT NULL,
    処理日範囲月末 int NOT NULL
);

-- 伝票 (データ区分 10 = 自動仕訳)
CREATE TABLE KF76 (
    伝票No int NOT NULL,
    データ区分 int NOT NULL,
    月数 int NOT NULL
);

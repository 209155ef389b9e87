-- Test SC database of TendencyAnalysis (SQLite, read through stubs/SqlServerCe).
-- Tables and columns as the re-authored SQL of Properties/Resources.Missing reads them.
-- {SC} is replaced by the SC name, {SHIFT} by a value offset so two files differ.
CREATE TABLE RemoteInfo (SCName nvarchar(40), Cycle smallint);
INSERT INTO RemoteInfo VALUES ('{SC}', 21600);

CREATE TABLE I00 (AttributeCode smallint, CommonAttributeInfo nvarchar(20));
INSERT INTO I00 VALUES (1, 'OC');
INSERT INTO I00 VALUES (2, 'IC');
INSERT INTO I00 VALUES (9, 'System');

-- ConstData: <refrigerant system number in hex>@<attribute code of 'System' as 2 hex digits>
CREATE TABLE UnitInfo (PhysicalAddr int, AttributeCode smallint, GroupNo smallint, Version nvarchar(10), SubVersion nvarchar(10), TypeAbbreviation nvarchar(20), Capacity smallint, ConstData nvarchar(100));
INSERT INTO UnitInfo VALUES (51, 1, 1, '1.00', 'A', 'TYPEA-P200', 10, '01@09');
INSERT INTO UnitInfo VALUES (52, 1, 2, '1.10', 'B', 'TYPEA-P200', 12, '02@09');
INSERT INTO UnitInfo VALUES (53, 1, 2, '1.00', 'A', 'TYPEB-P250', 10, '0A@09');
INSERT INTO UnitInfo VALUES (1, 2, 1, '2.00', 'A', 'PEFY', 4, '01@09');

-- DispPattern: 1100 temperature, 1200 pressure (kg/cm2), 1 the state pattern below.
CREATE TABLE MaintenanceItem (AttributeCode smallint, MaintenanceHeaderName nvarchar(40), ClmnNo int, DispPattern smallint);
INSERT INTO MaintenanceItem VALUES (1, 'Outdoor temperature', 1, 1100);
INSERT INTO MaintenanceItem VALUES (1, 'High pressure', 2, 1200);
INSERT INTO MaintenanceItem VALUES (1, 'Compressor', 3, 1);
INSERT INTO MaintenanceItem VALUES (2, 'Room temperature', 1, 1100);

CREATE TABLE DispPatternName (PatternNo smallint, DispPattern smallint, DataKind nvarchar(20));
INSERT INTO DispPatternName VALUES (1, 0, 'OFF');
INSERT INTO DispPatternName VALUES (1, 1, 'ON');

-- 240 records, one every 6 hours from 2026-11-15 (to 2027-01-13).
CREATE TABLE I60 (RecordNo int, MonDateTime datetime);
WITH RECURSIVE r(n) AS (SELECT 1 UNION ALL SELECT n + 1 FROM r WHERE n < 240)
INSERT INTO I60 SELECT n, strftime('%Y-%m-%d %H:%M:%S', '2026-11-15 00:00:00', '+' || ((n - 1) * 6) || ' hours') FROM r;

-- Values per unit and record: TERM1MAX temperature, TERM2MAX pressure, TERM3MAX compressor 0/1.
--   51: n % 10 + {SHIFT}, 20, n % 2      52: 10 + n % 10 + {SHIFT}, 25, 1      53: -5 + {SHIFT}, 30, 0      1: 22 + {SHIFT}
CREATE TABLE I61 (RecordNo int, PhysicalAddr int, TERM1MAX real, TERM2MAX real, TERM3MAX real);
WITH RECURSIVE r(n) AS (SELECT 1 UNION ALL SELECT n + 1 FROM r WHERE n < 240)
INSERT INTO I61 SELECT n, 51, n % 10 + {SHIFT}, 20, n % 2 FROM r
      UNION ALL SELECT n, 52, 10 + n % 10 + {SHIFT}, 25, 1 FROM r
      UNION ALL SELECT n, 53, -5 + {SHIFT}, 30, 0 FROM r
      UNION ALL SELECT n, 1, 22 + {SHIFT}, NULL, NULL FROM r;

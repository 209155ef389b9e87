-- Test maintenance database of DataAnalysisSupport (SQLite, read through stubs/SqlServerCe).
-- Tables and columns as the program's visible SQL reads them (Databases/ReadTables).
CREATE TABLE w_meas (meas_start_dt datetime, meas_end_dt datetime, unit_cnt smallint, block_cnt int, lump_mon smallint, cycle smallint);
INSERT INTO w_meas VALUES ('2026-12-01 00:00:00', '2026-12-01 01:00:00', 3, 120, 1, 60);
INSERT INTO w_meas VALUES ('2026-12-02 00:00:00', '2026-12-02 06:00:00', 3, 360, 1, 60);

CREATE TABLE PARA_TASK (para_list nvarchar(20), overall_no smallint, neighbor_unit_list nvarchar(200));
INSERT INTO PARA_TASK VALUES ('OC', 51, '1_1,2_1,1A_3');
INSERT INTO PARA_TASK VALUES ('OC', 52, '');

CREATE TABLE graph_dispattern_info (reference smallint, disp_pattern smallint);
INSERT INTO graph_dispattern_info VALUES (1, 1);
INSERT INTO graph_dispattern_info VALUES (2, 1001);
INSERT INTO graph_dispattern_info VALUES (3, 1002);

CREATE TABLE monitor_data_name_info (attribute_code smallint, address smallint, item nvarchar(40), pattern smallint, No smallint);
INSERT INTO monitor_data_name_info VALUES (1, 51, 'Operation', 1, 1);
INSERT INTO monitor_data_name_info VALUES (1, 51, 'Outdoor temperature', 2, 2);
INSERT INTO monitor_data_name_info VALUES (1, 51, 'High pressure', 3, 3);

CREATE TABLE disp_pattern_info (disp_pattern_no smallint, disp_pattern_nm nchar(10), disp_pattern_value smallint);
INSERT INTO disp_pattern_info VALUES (1, 'OFF       ', 0);
INSERT INTO disp_pattern_info VALUES (1, 'ON        ', 1);
INSERT INTO disp_pattern_info VALUES (2, 'Stop      ', 0);

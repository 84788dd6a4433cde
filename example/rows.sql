-- The plainest game rows for the example run (the run's own input, beside the schema's boot rows).
INSERT INTO google_achievements (id, type, num, achieve_id, score) VALUES (1, 2, 1, 'level_1', 1);
-- the world boss of each weekday (activity 6)
INSERT INTO stage_activity_info (id, activity_id, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, Sunday) VALUES (601, 6, 1, 1, 1, 1, 1, 1, 1);
-- the first-pay welfare quest the home frame asks about (activity type 20)
INSERT INTO operation_activity_client_info (id) VALUES (2001);

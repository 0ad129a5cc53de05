-- The service's log database, its user (the connection string's, over TCP from 127.0.0.1),
-- the log table and the two procedures that Service1 calls. Load as root: mysql < db/ServiceLog.sql
CREATE DATABASE IF NOT EXISTS ABHA_Verification;
CREATE USER IF NOT EXISTS 'abha'@'127.0.0.1' IDENTIFIED BY 'abha';
GRANT SELECT, EXECUTE ON ABHA_Verification.* TO 'abha'@'127.0.0.1';
USE ABHA_Verification;

CREATE TABLE IF NOT EXISTS ServiceLog (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    RequestUri VARCHAR(500),
    RequestMessage TEXT,
    ResMessage TEXT
);

DELIMITER //
CREATE OR REPLACE PROCEDURE sp_TPA_InsertServiceLog(IN RequestUri VARCHAR(500), IN RequestMessage TEXT)
BEGIN
    INSERT INTO ServiceLog (RequestUri, RequestMessage) VALUES (RequestUri, RequestMessage);
    SELECT LAST_INSERT_ID();
END//

CREATE OR REPLACE PROCEDURE SP_UpdateLogs(IN Id INT, IN ResMessage TEXT)
BEGIN
    UPDATE ServiceLog SET ServiceLog.ResMessage = ResMessage WHERE ServiceLog.Id = Id;
END//
DELIMITER ;

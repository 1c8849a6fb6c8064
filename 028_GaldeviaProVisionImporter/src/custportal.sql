-- The customer portal tables that MySQLConnect fills and scrubs (.ci/run applies this file to custportal).
CREATE TABLE IF NOT EXISTS orgastruktur (producer_number VARCHAR(32), name VARCHAR(64), publish_number VARCHAR(32));
CREATE TABLE IF NOT EXISTS standort (booth_code VARCHAR(32), name VARCHAR(64), area_code VARCHAR(32), data_center VARCHAR(64));
CREATE TABLE IF NOT EXISTS stammdaten (email VARCHAR(255), first_name VARCHAR(64), last_name VARCHAR(64), phone VARCHAR(32), template VARCHAR(32), type VARCHAR(8));
CREATE TABLE IF NOT EXISTS berechtigungen (phone VARCHAR(32), profile VARCHAR(32), cos VARCHAR(8), cor VARCHAR(8));
CREATE TABLE IF NOT EXISTS vdn (extension VARCHAR(32), destination VARCHAR(32), vector VARCHAR(8), name VARCHAR(64));

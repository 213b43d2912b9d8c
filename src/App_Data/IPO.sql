-- Schema and sample rows; the start command creates App_Data/IPO.db from this file when it is missing.
CREATE TABLE UserMaster (sUserId TEXT PRIMARY KEY, nGroupId INTEGER, bIsAdmin INTEGER, bIsActive INTEGER, nProductsAllowed INTEGER);
CREATE TABLE GroupFeature (nGroupId INTEGER, nFeatureId INTEGER);
CREATE TABLE ClientMaster (sUserId TEXT PRIMARY KEY, sClientType TEXT);
CREATE TABLE ClientUCC (sUserId TEXT PRIMARY KEY, sUCCCode TEXT);
CREATE TABLE IPOMaster (sIPOCode TEXT PRIMARY KEY, sIssueName TEXT, nOfferType INTEGER, dtOpenDate DATETIME, dtCloseDate DATETIME, nMinPrice INTEGER, nMaxPrice INTEGER, nPriceType INTEGER, nLocationCode INTEGER);
CREATE TABLE IPOClientType (sIPOCode TEXT, sClientTypes TEXT);
CREATE TABLE BondMaster (sBondCode TEXT PRIMARY KEY, sBondName TEXT, dtOpenDate DATETIME, dtCloseDate DATETIME, sClientTypes TEXT, nLocationCode INTEGER);

-- Groups: 1 every feature; 2 lacks VIEWIPO (1), APPLYIPO (2), APPLYBOND (3) and VIEWBOND (6); 3 clients.
INSERT INTO UserMaster VALUES ('admin', 1, 1, 1, 15), ('limitedadmin', 2, 1, 1, 15), ('client', 3, 0, 1, 12),
  ('client4', 3, 0, 1, 4), ('inactive', 3, 0, 0, 12), ('noucc', 3, 0, 1, 12);
INSERT INTO GroupFeature VALUES (1, 1), (1, 2), (1, 3), (1, 4), (1, 5), (1, 6), (2, 4), (2, 5);
INSERT INTO ClientMaster VALUES ('client', '1'), ('client4', '1'), ('inactive', '1'), ('noucc', '1');
INSERT INTO ClientUCC VALUES ('client', 'UCC001'), ('client4', 'UCC002'), ('inactive', 'UCC003');

-- Offer types 1 IPO, 2 FPO, 3 buy-back; price types 1 book building, 2 fixed.
INSERT INTO IPOMaster VALUES
  ('ALPHA', 'Alpha Ltd', 1, datetime('now', 'localtime', '-2 days'), datetime('now', 'localtime', '+2 days'), 100, 110, 1, 1),
  ('BETA', 'Beta Ltd', 2, datetime('now', 'localtime', '-2 days'), datetime('now', 'localtime', '+3 days'), 250, 250, 2, 1),
  ('GAMMA', 'Gamma Ltd', 3, datetime('now', 'localtime', '-1 days'), datetime('now', 'localtime', '+4 days'), 500, 500, 2, 1),
  ('DELTA', 'Delta Ltd', 1, NULL, datetime('now', 'localtime', '+5 days'), 90, 95, 1, 1),
  ('EPSILON', 'Epsilon Ltd', 1, datetime('now', 'localtime', '-1 days'), datetime('now', 'localtime', '+6 days'), 40, 45, NULL, 1),
  ('OMEGA', 'Omega Ltd', 1, datetime('now', 'localtime', '-20 days'), datetime('now', 'localtime', '-10 days'), 10, 12, 1, 1);
INSERT INTO IPOClientType VALUES ('ALPHA', '1,2'), ('BETA', '12,3'), ('GAMMA', '1'), ('DELTA', '1'), ('EPSILON', '1'), ('OMEGA', '1');
INSERT INTO BondMaster VALUES
  ('BONDONE', 'Bond for type 1', datetime('now', 'localtime', '-2 days'), datetime('now', 'localtime', '+2 days'), '1', 1),
  ('BONDTWELVE', 'Bond for type 12', datetime('now', 'localtime', '-2 days'), datetime('now', 'localtime', '+3 days'), '12', 1);

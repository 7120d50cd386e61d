CREATE TABLE tblSubCategory (nSubCategoryId INT PRIMARY KEY, sSubCategoryName VARCHAR(50) NOT NULL);
CREATE TABLE tblMail (nID INT AUTO_INCREMENT PRIMARY KEY, sFrom VARCHAR(20) NOT NULL, sTo VARCHAR(20) NOT NULL, sGroup VARCHAR(20) NOT NULL,
  nSubCategoryId INT NOT NULL REFERENCES tblSubCategory (nSubCategoryId), sSubject VARCHAR(200) NOT NULL, sBody TEXT, dtSent DATETIME NOT NULL);

INSERT INTO tblSubCategory VALUES (1, 'Orders'), (2, 'Payments'), (3, 'General');
-- C1001 sends Mail N on the Nth of November: 12 about orders, every fourth about payments.
INSERT INTO tblMail SELECT seq, 'C1001', 'DESK', 'CLIENT', IF(seq % 4 = 0, 2, 1), CONCAT('Mail ', seq), 'Body', '2026-10-31 10:00' + INTERVAL seq DAY FROM seq_1_to_16;
INSERT INTO tblMail (sFrom, sTo, sGroup, nSubCategoryId, sSubject, dtSent) VALUES
  ('DESK', 'C1001', 'CLIENT', 1, 'Received reply', '2026-11-20 11:00'),
  ('C2002', 'DESK', 'CLIENT', 1, 'Other client mail', '2026-11-20 12:00');

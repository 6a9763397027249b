-- Table des entrées du Logger au format DATABASE (mêmes valeurs, dans le même ordre, qu'une ligne CSV)
CREATE TABLE LOGS (
    DATE_HEURE DATETIME NOT NULL,
    NIVEAU VARCHAR(20) NOT NULL,
    CATEGORIE VARCHAR(255),
    ACTEUR VARCHAR(255),
    TITRE VARCHAR(255),
    DESCRIPTION TEXT,
    PROGRAMME VARCHAR(255)
);

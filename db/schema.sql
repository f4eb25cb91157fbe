-- ProductDB schema. The repair tables keep the column order that BDViewsDG reads: id first,
-- role last. Dates are DATETIME so that System.Data.SQLite returns DateTime and strftime reads them.
CREATE TABLE IF NOT EXISTS users (
    id INTEGER PRIMARY KEY,
    email TEXT NOT NULL UNIQUE,
    name TEXT NOT NULL,
    role INTEGER NOT NULL DEFAULT 3
);

CREATE TABLE IF NOT EXISTS current_repairs (
    id INTEGER PRIMARY KEY,
    product_code TEXT,
    number_of_product INTEGER,
    delivery TEXT,
    elimination TEXT,
    date DATETIME,
    person TEXT,
    note TEXT,
    role INTEGER
);

CREATE TABLE IF NOT EXISTS warranty_repair (
    id INTEGER PRIMARY KEY,
    product_code TEXT,
    number_of_product INTEGER,
    year_of_release DATETIME,
    act_number TEXT,
    date DATETIME,
    person TEXT,
    organization TEXT,
    note TEXT,
    role INTEGER
);

CREATE TABLE IF NOT EXISTS one_week_check (
    id INTEGER PRIMARY KEY,
    product_code TEXT,
    number_of_product INTEGER,
    date DATETIME,
    date_make DATETIME,
    corresponds TEXT,
    person TEXT,
    note TEXT,
    role INTEGER
);

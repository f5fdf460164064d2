create table users (ID integer primary key autoincrement, U_name text, U_Pwd text);
create table Category (ID integer primary key autoincrement, C_name text);
create table user_log (ID integer primary key autoincrement, Categories text);
create table Tags (ID integer primary key autoincrement, T_name text, T_count integer);
create table message (ID integer primary key autoincrement, LogId integer, M_name text, M_content text, time datetime);
create table Web_links (ID integer primary key autoincrement, url_name text, weburl text, Description text, state integer, time datetime);

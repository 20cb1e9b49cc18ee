create database if not exists dbo;
use dbo;
create table if not exists sys_cust_pdline (cust_pdline_id varchar(50) primary key, cust_pdline_name varchar(100));
create table if not exists sys_pdline (pdline_id varchar(50) primary key, pdline_name varchar(100));
create table if not exists g_pdline_relation (guid varchar(36) primary key, cust_pdline_id varchar(50), pdline_id varchar(50), enabled char(1));
